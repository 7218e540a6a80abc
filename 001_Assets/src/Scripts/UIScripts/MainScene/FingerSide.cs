// Side the tutorial finger points from (Left mirrors it).
public enum FingerSide
{
    Left,
    Right,
}
