/*
 * Twelve values numbered 0 to 11 in declaration order, so BAG is 0 and eIGI_GENERIC is 11.
 */
namespace zenvodor.app.item
{
    public enum ItemGroupID
    {
        BAG,
        Group_Main,
        IGI_1_STACK,
        IGI_2_CAR_PART,
        IG_INVALID,
        ITEM_GROUP_CAR,
        ITEM_GROUP_CHAR_BAG,
        ITEM_GROUP_ID_MAIN_THINGS,
        ITEM_GROUP_ID_UNUSED_PARTS,
        ITEM_STORAGE_TYPE_INVENTORY_WAREHOUSE,
        eIGI_EQUIPMENT,
        eIGI_GENERIC,
    }
}
