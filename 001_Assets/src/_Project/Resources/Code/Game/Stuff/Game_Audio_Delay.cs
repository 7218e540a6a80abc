using UnityEngine;

/// <summary>
/// Game_ Audio_ Delay.
/// </summary>
public class Game_Audio_Delay : MonoBehaviour {
	
	public float mDelayTime;
	private AudioSource mAudio;
	private bool IsPlay;
	// Use this for initialization
	void Start () 
	{
		mAudio = audio;	
		IsPlay = true;
	}
	
	// Update is called once per frame
	public void Update () 
	{
		if (IsPlay == false)
			return;
		mDelayTime -= Time.deltaTime;
		if (mDelayTime < 0f)
		{
			mAudio.Play();
			IsPlay = false;
		}
	}
}
