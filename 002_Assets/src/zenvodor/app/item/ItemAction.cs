/*
 * ITEM_ACTION_NONE is 0, COMPOSE is 1 and HANDCRAFT is 2.
 */
namespace zenvodor.app.item
{
    public enum ItemAction
    {
        ITEM_ACTION_NONE = 0,
        ITEM_ACTION_COMPOSE,
        ITEM_ACTION_HANDCRAFT,
    }
}
