using UnityEngine;

/// <summary>
/// UIRecommondInfo, 主界面上的推荐信息面板: 车库准备好后显示.
/// </summary>
public class UIRecommondInfo : MonoBehaviour
{
}
