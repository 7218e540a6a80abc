/*
 * Has a single member, INVENTORY_ERROR_NONE, set to 0.
 */
namespace zenvodor.app.item
{
    public enum InventoryError
    {
        INVENTORY_ERROR_NONE = 0,
    }
}
