// Stand-in for CodeStage Anti-Cheat Toolkit's ObscuredByte (the older namespace CodeStage the game names): a byte kept XOR-ed with a key in memory.
namespace CodeStage
{
	[System.Serializable]
	public struct ObscuredByte : System.IEquatable<ObscuredByte>
	{
		const int cryptoKey = 0x3C5A96;

		byte hiddenValue;
		// a value never set (a field left as it is) reads as the default, as in the toolkit
		bool inited;

		ObscuredByte(byte v) { hiddenValue = Encrypt(v); inited = true; }

		static byte Encrypt(byte v) { return (byte)(v ^ 0x96); }
		static byte Decrypt(byte e) { return (byte)(e ^ 0x96); }

		byte Value { get { return inited ? Decrypt(hiddenValue) : default(byte); } }

		public static implicit operator ObscuredByte(byte value) { return new ObscuredByte(value); }
		public static implicit operator byte(ObscuredByte value) { return value.Value; }

	public static ObscuredByte operator ++(ObscuredByte o) { return new ObscuredByte((byte)(o.Value + 1)); }
	public static ObscuredByte operator --(ObscuredByte o) { return new ObscuredByte((byte)(o.Value - 1)); }

		public bool Equals(ObscuredByte other) { return Value == other.Value; }
		public override bool Equals(object obj) { return obj is ObscuredByte && Equals((ObscuredByte)obj); }
		public override int GetHashCode() { return Value.GetHashCode(); }
		public override string ToString() { return Value.ToString(); }
	}
}
