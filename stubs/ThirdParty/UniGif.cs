// Stand-in for the UniGif asset: decodes the GIF's logical screen size; frames are blank
// textures of that size (no image decoding here).
using System.Collections.Generic;
using UnityEngine;

public static class UniGif
{
	public class GifTexture
	{
		public Texture2D texture2d;
		public float delaySec;

		public GifTexture(Texture2D tex, float delaySec)
		{
			texture2d = tex;
			this.delaySec = delaySec;
		}
	}

	public static List<GifTexture> GetTextureList(byte[] bytes, int loopCount, out int width, out int height, out int loop, FilterMode filterMode, TextureWrapMode wrapMode, bool debugLog)
	{
		List<GifTexture> list = new List<GifTexture>();
		width = 0;
		height = 0;
		loop = loopCount;
		if (bytes == null || bytes.Length < 10 || bytes[0] != 'G' || bytes[1] != 'I' || bytes[2] != 'F')
			return list;
		width = bytes[6] | (bytes[7] << 8);
		height = bytes[8] | (bytes[9] << 8);
		Texture2D tex = new Texture2D(width, height);
		tex.filterMode = filterMode;
		tex.wrapMode = wrapMode;
		list.Add(new GifTexture(tex, 0.1f));
		return list;
	}
}
