public enum ItemType
{
    ItemType_NONE = 0,
    // a car part: the garage lists a part slot's items as main type 2 (UIUpdateCarInterface), the pack fits them
    // (CARPART) and composes them (CARPEICE with a part's SubType), a part is levelled with main type 2 items (SubUnit.xml)
    ItemType_CARPART = 2,
    ItemType_CARPEICE = ItemType_CARPART,
    TYPE_DIAMOND,
    TYPE_GOLD,
}
