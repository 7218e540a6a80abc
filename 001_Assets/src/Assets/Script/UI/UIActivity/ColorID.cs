using UnityEngine;

// Colours the screens share.
public class ColorID
{
    // The label colour of a selected tag.
    public static readonly Color TAG_SELECTED = new Color(1f, 1f, 1f, 1f);
}
