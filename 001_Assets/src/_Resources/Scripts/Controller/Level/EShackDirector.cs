// Axis of a camera shake.
public enum EShackDirector
{
    X,
    Y,
    Z,
}
