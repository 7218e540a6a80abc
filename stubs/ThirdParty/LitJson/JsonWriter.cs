// Stand-in for LitJson's JsonWriter: writes JSON text (objects, arrays, names, plain values).
using System.Globalization;
using System.Text;

namespace LitJson
{
	public class JsonWriter
	{
		readonly StringBuilder mBuilder = new StringBuilder();
		bool mNeedComma = false;

		/// <summary>
		/// LitJson's JsonWriter exposes a System.IO.TextWriter here, not a StringBuilder.
		/// </summary>
		public StringBuilder TextWriter { get { return mBuilder; } }

		public override string ToString() { return mBuilder.ToString(); }

		void Separate()
		{
			if (mNeedComma) mBuilder.Append(',');
			mNeedComma = true;
		}

		public void WriteObjectStart() { Separate(); mBuilder.Append('{'); mNeedComma = false; }
		public void WriteObjectEnd() { mBuilder.Append('}'); mNeedComma = true; }
		public void WriteArrayStart() { Separate(); mBuilder.Append('['); mNeedComma = false; }
		public void WriteArrayEnd() { mBuilder.Append(']'); mNeedComma = true; }

		public void WritePropertyName(string name)
		{
			Write(name);
			mBuilder.Append(':');
			mNeedComma = false;
		}

		public void Write(bool value) { Separate(); mBuilder.Append(value ? "true" : "false"); }
		public void Write(int value) { Separate(); mBuilder.Append(value.ToString(CultureInfo.InvariantCulture)); }
		public void Write(long value) { Separate(); mBuilder.Append(value.ToString(CultureInfo.InvariantCulture)); }
		public void Write(ulong value) { Separate(); mBuilder.Append(value.ToString(CultureInfo.InvariantCulture)); }
		/// <summary>
		/// A whole double such as 3 prints as "3" here; LitJson appends ".0", giving "3.0".
		/// </summary>
		public void Write(double value) { Separate(); mBuilder.Append(value.ToString("R", CultureInfo.InvariantCulture)); }

		public void Write(string value)
		{
			Separate();
			if (value == null) { mBuilder.Append("null"); return; }
			mBuilder.Append('"');
			foreach (char c in value)
			{
				switch (c)
				{
					case '"': mBuilder.Append("\\\""); break;
					case '\\': mBuilder.Append("\\\\"); break;
					case '\n': mBuilder.Append("\\n"); break;
					case '\r': mBuilder.Append("\\r"); break;
					case '\t': mBuilder.Append("\\t"); break;
					default:
						if (c < ' ') mBuilder.Append("\\u").Append(((int)c).ToString("x4"));
						else mBuilder.Append(c);
						break;
				}
			}
			mBuilder.Append('"');
		}
	}
}
