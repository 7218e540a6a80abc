public enum ItemType
{
    ItemType_NONE = 0,
    ItemType_CARPART,
    ItemType_CARPEICE,
    TYPE_DIAMOND,
    TYPE_GOLD,
}
