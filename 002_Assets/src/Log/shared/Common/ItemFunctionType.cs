/// <summary>
/// Item function kinds; a single value, 0, is defined.
/// </summary>
public enum ItemFunctionType
{
    ITEM_FUN_TYPE_SWALLOW_UP_EXP,
}
