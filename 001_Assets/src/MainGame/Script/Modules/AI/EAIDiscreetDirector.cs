// Side an AI car steers to when it avoids another car.
public enum EAIDiscreetDirector
{
    None,
    Left,
    Right,
}
