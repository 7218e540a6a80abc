// Stand-in for CodeStage Anti-Cheat Toolkit's ObscuredUInt (the older namespace CodeStage the game names): a uint kept XOR-ed with a key in memory.
namespace CodeStage
{
	[System.Serializable]
	public struct ObscuredUInt : System.IEquatable<ObscuredUInt>
	{
		const int cryptoKey = 0x3C5A96;

		uint hiddenValue;
		// a value never set (a field left as it is) reads as the default, as in the toolkit
		bool inited;

		ObscuredUInt(uint v) { hiddenValue = Encrypt(v); inited = true; }

		static uint Encrypt(uint v) { return v ^ cryptoKey; }
		static uint Decrypt(uint e) { return e ^ cryptoKey; }

		uint Value { get { return inited ? Decrypt(hiddenValue) : default(uint); } }

		public static implicit operator ObscuredUInt(uint value) { return new ObscuredUInt(value); }
		public static implicit operator uint(ObscuredUInt value) { return value.Value; }

	public static ObscuredUInt operator ++(ObscuredUInt o) { return new ObscuredUInt(o.Value + 1); }
	public static ObscuredUInt operator --(ObscuredUInt o) { return new ObscuredUInt(o.Value - 1); }

		public bool Equals(ObscuredUInt other) { return Value == other.Value; }
		public override bool Equals(object obj) { return obj is ObscuredUInt && Equals((ObscuredUInt)obj); }
		public override int GetHashCode() { return Value.GetHashCode(); }
		public override string ToString() { return Value.ToString(); }
	}
}
