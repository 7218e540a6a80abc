namespace zenvodor.app.scene
{
    public enum Quality
    {
        Blue,
        Gray,
        Orange,
        Purple,
        White,
        Yellow,
    }
}
