using UnityEngine;

/// <summary>
/// 改装属性面板上 "可以升级" 的提示 (UIUpdateCarAttributesPanel.pUpdateReady).
/// </summary>
public class UpdateReady : MonoBehaviour
{
}
