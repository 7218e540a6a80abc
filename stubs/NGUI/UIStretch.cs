// Stand-in for NGUI's UIStretch (stretches to the screen; no screen layout here).
using UnityEngine;

public class UIStretch : MonoBehaviour
{
}
