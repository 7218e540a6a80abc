/*
 * Two values: DropItemID_SysCoin is 0 and DropItemID_SysDollar is 1.
 */
namespace zenvodor.app.scene
{
    public enum DropItemID
    {
        DropItemID_SysCoin,
        DropItemID_SysDollar,
    }
}
