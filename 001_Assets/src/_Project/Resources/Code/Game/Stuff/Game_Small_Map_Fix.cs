/*
 * Ten seconds after Start, sets this object's camera, if it has one, to clear nothing.
 */
using UnityEngine;

/// <summary>
/// Game_ Small_ Map_ Fix.
/// </summary>
public class Game_Small_Map_Fix : MonoBehaviour 
{
	void Start()
    {
        // Called by name, so renaming SetCullFalg breaks the call.
        Invoke("SetCullFalg", 10.0f);
	}
	
	void SetCullFalg () 
    {
        if (gameObject.GetComponent<Camera>() != null)
        {
            gameObject.GetComponent<Camera>().clearFlags = CameraClearFlags.Nothing;
        }
	}
}
