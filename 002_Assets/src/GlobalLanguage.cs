/*
 * Holds two static string keys, each equal to its own field name.
 */
using UnityEngine;

public class GlobalLanguage : MonoBehaviour {

	public static string COMMON_KNOW = "COMMON_KNOW";
	public static string UITIP_HINT	= "UITIP_HINT";
}
