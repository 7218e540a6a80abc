// Side (left or right) a prop or start point faces.
public enum EDirector
{
    Left,
    Right,
}
