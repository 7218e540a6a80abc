// Stand-in for CodeStage Anti-Cheat Toolkit's ObscuredULong (the older namespace CodeStage the game names): a ulong kept XOR-ed with a key in memory.
namespace CodeStage
{
	[System.Serializable]
	public struct ObscuredULong : System.IEquatable<ObscuredULong>
	{
		const int cryptoKey = 0x3C5A96;

		ulong hiddenValue;
		// a value never set (a field left as it is) reads as the default, as in the toolkit
		bool inited;

		ObscuredULong(ulong v) { hiddenValue = Encrypt(v); inited = true; }

		static ulong Encrypt(ulong v) { return v ^ cryptoKey; }
		static ulong Decrypt(ulong e) { return e ^ cryptoKey; }

		ulong Value { get { return inited ? Decrypt(hiddenValue) : default(ulong); } }

		public static implicit operator ObscuredULong(ulong value) { return new ObscuredULong(value); }
		public static implicit operator ulong(ObscuredULong value) { return value.Value; }

	public static ObscuredULong operator ++(ObscuredULong o) { return new ObscuredULong(o.Value + 1); }
	public static ObscuredULong operator --(ObscuredULong o) { return new ObscuredULong(o.Value - 1); }

		public bool Equals(ObscuredULong other) { return Value == other.Value; }
		public override bool Equals(object obj) { return obj is ObscuredULong && Equals((ObscuredULong)obj); }
		public override int GetHashCode() { return Value.GetHashCode(); }
		public override string ToString() { return Value.ToString(); }
	}
}
