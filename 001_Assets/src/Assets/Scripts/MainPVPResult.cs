using UnityEngine;
/// <summary>
/// 编辑器下使用
/// </summary>
public class MainPVPResult : MonoBehaviour {

    public int Rank;
}
