// Stand-in for CodeStage Anti-Cheat Toolkit's ObscuredInt (namespace CodeStage.AntiCheat.ObscuredTypes): a int kept XOR-ed with a key in memory.
namespace CodeStage.AntiCheat.ObscuredTypes
{
	[System.Serializable]
	public struct ObscuredInt : System.IEquatable<ObscuredInt>
	{
		const int cryptoKey = 0x3C5A96;

		int hiddenValue;

		ObscuredInt(int v) { hiddenValue = Encrypt(v); }

		static int Encrypt(int v) { return v ^ cryptoKey; }
		static int Decrypt(int e) { return e ^ cryptoKey; }

		int Value { get { return Decrypt(hiddenValue); } }

		public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
		public static implicit operator int(ObscuredInt value) { return value.Value; }

	public static ObscuredInt operator ++(ObscuredInt o) { return new ObscuredInt((int)(o.Value + 1)); }
	public static ObscuredInt operator --(ObscuredInt o) { return new ObscuredInt((int)(o.Value - 1)); }

		public bool Equals(ObscuredInt other) { return hiddenValue == other.hiddenValue; }
		public override bool Equals(object obj) { return obj is ObscuredInt && Equals((ObscuredInt)obj); }
		public override int GetHashCode() { return Value.GetHashCode(); }
		public override string ToString() { return Value.ToString(); }
	}
}
