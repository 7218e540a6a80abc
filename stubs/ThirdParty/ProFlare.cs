// Stand-in for the ProFlares asset's ProFlare component (lens flare; nothing is drawn here).
using UnityEngine;

public class ProFlare : MonoBehaviour
{
	public float GlobalScale = 100f;
}
