/*
 * Drives the sound settings: three sliders set total, background and effect volume, and a voice
 * switch is saved as 0 or 1 under CONFIGURE_VOICE_ENABLE. Each change is saved in
 * GlobalValueManager, then applied again to the SoundManager channels. Background and effect
 * volume are scaled by the total, and voice volume is the switch value times the total.
 */
using UnityEngine;


public class UISetting_Sound : MonoBehaviour 
{
	public GameObject 	m_SwitchVoice;
	
	public UISlider		m_TotalSoundSlider;
	public UISlider		m_SoundSlider;
	public UISlider		m_SoundEffectSlider;
	
	private int  isPlaySound;

	// Use this for initialization
	void Start () 
	{
		m_TotalSoundSlider    .value = GlobalValueManager.GetTotalVolume ();
		m_SoundSlider         .value = GlobalValueManager.GetBackgroundVolume ();
		m_SoundEffectSlider   .value = GlobalValueManager.GetEffectVolume ();
		
		RefreshSwitch();
	}
	
	public void OnVoiceChange() 
	{
		// The previous switch value is read before writing, so PlayClickedSound plays the click
		// only on a real change.
		isPlaySound  = GlobalValueManager.GetValue<int>("CONFIGURE_VOICE_ENABLE", 0);
		if (OtherTool.GetChildWithName ("Slider",m_SwitchVoice.transform).gameObject.GetComponent<UISlider> ().value < 0.5f) 
		{
			GlobalValueManager.SetValue<int>("CONFIGURE_VOICE_ENABLE", 0);
		} 
		else 
		{
			GlobalValueManager.SetValue<int>("CONFIGURE_VOICE_ENABLE", 1);
		}
		PlayClickedSound (GlobalValueManager.GetValue<int>("CONFIGURE_VOICE_ENABLE",1));
		RefreshSwitch();
	}
	
	private void RefreshSwitch()
	{
		int disturb = GlobalValueManager.GetValue<int>("CONFIGURE_VOICE_ENABLE", 1);
		bool enable = disturb == 1;
		
		// Maps the switch to a slider rest position. 0 gives 0.24 and 1 gives 0.76, one on each
		// side of the 0.5 threshold in OnVoiceChange.
		OtherTool.GetChildWithName ("Slider",m_SwitchVoice.transform).gameObject.GetComponent<UISlider> ().value = 0.24f + disturb * 0.52f;

		OtherTool.GetChildWithName ("OnLabel",m_SwitchVoice.transform).gameObject.SetActive (enable);
		OtherTool.GetChildWithName ("OffLabel",m_SwitchVoice.transform).gameObject.SetActive (!enable);

		float volume = GlobalValueManager.GetTotalVolume ();
		SoundManager.Singleton ().m_SoundGirls.SetVolume (disturb * volume);
	}
	
	public void OnTotalSoundChange() 
	{
		// Clamping keeps the saved volume between 0 and 1 whatever the slider reports.
		float fTotalVol = Mathf.Clamp (m_TotalSoundSlider.value, 0.0f, 1.0f);
		
		GlobalValueManager.SetTotalVolume( fTotalVol);
		
		HandleSoundVolumeChange ();
	}
	
	public void OnSoundChange()
	{
		float fSoundVol = Mathf.Clamp (m_SoundSlider.value, 0.0f, 1.0f);
		
		GlobalValueManager.SetBackgroundVolume( fSoundVol);
		
		HandleSoundVolumeChange ();
	}
	
	public void OnSoundEffectChange()
	{
		float fSoundEffectVol = Mathf.Clamp (m_SoundEffectSlider.value, 0.0f, 1.0f);
		
		GlobalValueManager.SetEffectVolume(fSoundEffectVol);
		HandleSoundVolumeChange ();
	}
	
	/// <summary>
	/// Recomputes all three channels from saved values, so a total change reaches every channel.
	/// Example: total 0.5 and background 0.8 give background 0.4, and with voice off the voice
	/// channel gets 0.
	/// </summary>
	private void HandleSoundVolumeChange()
	{
		float fTotalVol = GlobalValueManager.GetTotalVolume ();
		float fBackgroundVol = GlobalValueManager.GetBackgroundVolume ();
		float fEffectVol     = GlobalValueManager.GetEffectVolume ();
		int disturb = GlobalValueManager.GetValue<int>("CONFIGURE_VOICE_ENABLE", 1);
		
		SoundManager.Singleton ().m_SoundBackground.SetVolume (fTotalVol * fBackgroundVol);
		SoundManager.Singleton ().m_SoundEffect    .SetVolume (fTotalVol * fEffectVol);
		SoundManager.Singleton ().m_SoundGirls     .SetVolume ( disturb  * fTotalVol);
	}
	public void  PlayClickedSound(int isPlay)
	{
		if (isPlaySound != isPlay)
		{
			SoundManager.Singleton().m_SoundEffect.Play("Button_Normal", -1);
		}
	}
}
