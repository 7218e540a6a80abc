using UnityEngine;

/// <summary>
/// UITagInfo, 一个标签页的信息: 标签号, 标签上的文字, 选中时显示的内容.
/// </summary>
public class UITagInfo
{
    public int id;
    public string txt;
    public GameObject content;
}
