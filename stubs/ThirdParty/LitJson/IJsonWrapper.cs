// Stand-in for LitJson's IJsonWrapper (the piece the in-tree LitJson delegates name; nothing else calls it).
namespace LitJson
{
	public interface IJsonWrapper
	{
		string ToJson();
		void ToJson(JsonWriter writer);
	}
}
