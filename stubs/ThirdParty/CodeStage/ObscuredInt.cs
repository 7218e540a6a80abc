// Stand-in for CodeStage Anti-Cheat Toolkit's ObscuredInt (the older namespace CodeStage the game names): a int kept XOR-ed with a key in memory.
namespace CodeStage
{
	[System.Serializable]
	public struct ObscuredInt : System.IEquatable<ObscuredInt>
	{
		const int cryptoKey = 0x3C5A96;

		int hiddenValue;
		// a value never set (a field left as it is) reads as the default, as in the toolkit
		bool inited;

		ObscuredInt(int v) { hiddenValue = Encrypt(v); inited = true; }

		static int Encrypt(int v) { return v ^ cryptoKey; }
		static int Decrypt(int e) { return e ^ cryptoKey; }

		int Value { get { return inited ? Decrypt(hiddenValue) : default(int); } }

		public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
		public static implicit operator int(ObscuredInt value) { return value.Value; }

	public static ObscuredInt operator ++(ObscuredInt o) { return new ObscuredInt(o.Value + 1); }
	public static ObscuredInt operator --(ObscuredInt o) { return new ObscuredInt(o.Value - 1); }

		public bool Equals(ObscuredInt other) { return Value == other.Value; }
		public override bool Equals(object obj) { return obj is ObscuredInt && Equals((ObscuredInt)obj); }
		public override int GetHashCode() { return Value.GetHashCode(); }
		public override string ToString() { return Value.ToString(); }
	}
}
