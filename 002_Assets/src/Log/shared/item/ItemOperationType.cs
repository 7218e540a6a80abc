namespace zenvodor.app.item
{
    public enum ItemOperationType
    {
        ITEM_OPERATION_TYPE_ADD_ITEM,
        ITEM_OPERATION_TYPE_AMOUNT_UPDATE,
        ITEM_OPERATION_TYPE_DATA_CHANGE,
        ITEM_OPERATION_TYPE_POSITION_CHANGE,
        Type_Add,
        Type_Amount,
        Type_Replace,
        Type_Sell,
    }
}
