public enum ItemType
{
    ItemType_NONE = 0,
    // a car part: the garage lists a part slot's items as main type 2 (UIUpdateCarInterface), the pack fits them
    // (CARPART), a part is levelled with main type 2 items (SubUnit.xml)
    ItemType_CARPART = 2,
    TYPE_DIAMOND,
    TYPE_GOLD,
    // a car piece (碎片) of a part's SubType: the pack composes it (Compose.xml) and lists it on its pieces tab
    ItemType_CARPEICE,
}
