// Stand-in for CodeStage Anti-Cheat Toolkit's ObscuredFloat (the older namespace CodeStage the game names): a float kept XOR-ed with a key in memory.
namespace CodeStage
{
	[System.Serializable]
	public struct ObscuredFloat : System.IEquatable<ObscuredFloat>
	{
		const int cryptoKey = 0x3C5A96;

		int hiddenValue;

		ObscuredFloat(float v) { hiddenValue = Encrypt(v); }

		static int Encrypt(float v) { return System.BitConverter.SingleToInt32Bits(v) ^ cryptoKey; }
		static float Decrypt(int e) { return System.BitConverter.Int32BitsToSingle(e ^ cryptoKey); }

		float Value { get { return Decrypt(hiddenValue); } }

		public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat(value); }
		public static implicit operator float(ObscuredFloat value) { return value.Value; }

	public static ObscuredFloat operator ++(ObscuredFloat o) { return new ObscuredFloat(o.Value + 1f); }
	public static ObscuredFloat operator --(ObscuredFloat o) { return new ObscuredFloat(o.Value - 1f); }

		public bool Equals(ObscuredFloat other) { return hiddenValue == other.hiddenValue; }
		public override bool Equals(object obj) { return obj is ObscuredFloat && Equals((ObscuredFloat)obj); }
		public override int GetHashCode() { return Value.GetHashCode(); }
		public override string ToString() { return Value.ToString(); }
	}
}
