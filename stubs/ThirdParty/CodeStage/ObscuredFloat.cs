// Stand-in for CodeStage Anti-Cheat Toolkit's ObscuredFloat (the older namespace CodeStage the game names): a float kept XOR-ed with a key in memory.
namespace CodeStage
{
	[System.Serializable]
	public struct ObscuredFloat : System.IEquatable<ObscuredFloat>
	{
		const int cryptoKey = 0x3C5A96;

		int hiddenValue;
		// a value never set (a field left as it is) reads as the default, as in the toolkit
		bool inited;

		ObscuredFloat(float v) { hiddenValue = Encrypt(v); inited = true; }

		static int Encrypt(float v) { return System.BitConverter.SingleToInt32Bits(v) ^ cryptoKey; }
		static float Decrypt(int e) { return System.BitConverter.Int32BitsToSingle(e ^ cryptoKey); }

		float Value { get { return inited ? Decrypt(hiddenValue) : default(float); } }

		public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat(value); }
		public static implicit operator float(ObscuredFloat value) { return value.Value; }

	public static ObscuredFloat operator ++(ObscuredFloat o) { return new ObscuredFloat(o.Value + 1f); }
	public static ObscuredFloat operator --(ObscuredFloat o) { return new ObscuredFloat(o.Value - 1f); }

		public bool Equals(ObscuredFloat other) { return Value == other.Value; }
		public override bool Equals(object obj) { return obj is ObscuredFloat && Equals((ObscuredFloat)obj); }
		public override int GetHashCode() { return Value.GetHashCode(); }
		public override string ToString() { return Value.ToString(); }
	}
}
