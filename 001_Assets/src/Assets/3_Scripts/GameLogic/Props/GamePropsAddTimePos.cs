/*
 * A MonoBehaviour with an empty Start and no behavior of its own.
 */
using UnityEngine;

public class GamePropsAddTimePos : MonoBehaviour
{
	void Start ()
    {
	}

}
