// Stand-in for NGUI's UIPlaySound (holds the click sound; there is no audio here).
using UnityEngine;

public class UIPlaySound : MonoBehaviour
{
	public AudioClip audioClip;
}
