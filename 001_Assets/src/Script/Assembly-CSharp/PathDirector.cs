/*
 * Per-lane direction flag, read by PathCenterAutoCreate for each child marker.
 */
using UnityEngine;

public class PathDirector : MonoBehaviour 
{
    public bool IsRevert;
}
