/*
 * Type_Add, Type_Amount and Type_Replace alias values 0, 1 and 2, and Type_Sell follows
 * Type_Replace and so is 3, the same value as ITEM_OPERATION_TYPE_POSITION_CHANGE.
 */
namespace zenvodor.app.item
{
    public enum ItemOperationType
    {
        ITEM_OPERATION_TYPE_ADD_ITEM,
        ITEM_OPERATION_TYPE_AMOUNT_UPDATE,
        ITEM_OPERATION_TYPE_DATA_CHANGE,
        ITEM_OPERATION_TYPE_POSITION_CHANGE,
        Type_Add = ITEM_OPERATION_TYPE_ADD_ITEM,
        Type_Amount = ITEM_OPERATION_TYPE_AMOUNT_UPDATE,
        Type_Replace = ITEM_OPERATION_TYPE_DATA_CHANGE,
        Type_Sell,
    }
}
