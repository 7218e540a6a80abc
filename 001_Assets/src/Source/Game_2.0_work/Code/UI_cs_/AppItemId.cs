/// <summary>
/// 道具编号: 资源类型 (金币、钻石...) 之后, 从 ITEM_START_ID 起是道具表 (Item.xml) 的道具
/// </summary>
public enum AppItemId
{
    ITEM_START_ID = 100,
}
