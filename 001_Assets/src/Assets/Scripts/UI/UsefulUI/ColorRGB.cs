// A colour as the configs write it: red, green and blue from 0 to 255.
public class ColorRGB
{
    public int R;
    public int G;
    public int B;

    public UnityEngine.Color ToColor()
    {
        return new UnityEngine.Color(R / 255f, G / 255f, B / 255f, 1f);
    }
}
