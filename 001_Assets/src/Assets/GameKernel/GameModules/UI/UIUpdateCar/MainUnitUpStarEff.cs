/*
 * Plays a short timed effect. ShowEff first calls Start to hide all three objects, then Invoke
 * schedules the star effect at 0.2 s, the second effect at 0.4 s (which also hides the star) and
 * hiding that second effect at 1.5 s.
 */
using UnityEngine;

public class MainUnitUpStarEff : Controller
{

	public GameObject m_starEff;

	public GameObject m_liuGuang;

	public GameObject m_light;

	private int stars;

	void Start(){
		m_starEff.SetActive(false);
		m_liuGuang.SetActive(false);
		m_light.SetActive(false);
	}
	public void ShowEff(int num){
		stars = num % 5;
		Start();
		Invoke("showStarEff",0.2f);
		Invoke("showLiuGuangEff",0.4f);
		Invoke("end",1.5f);
	}
	void showStarEff(){
		// stars is num % 5, so x moves in steps of 100 from -650: num 7 gives stars 2 and x =
		// -450.
		m_starEff.transform.localPosition = new Vector3(-650 + 100 * stars, -147f, 0 );
		m_starEff.SetActive(true);
		UISpriteAnimation ua = m_starEff.GetComponent<UISpriteAnimation>();
		ua.Reset();
	}

	void showLiuGuangEff(){
		m_liuGuang.SetActive(true);
		m_starEff.SetActive(false);
		UISpriteAnimation ua = m_liuGuang.GetComponent<UISpriteAnimation>();
		ua.Reset();
	}

	void end(){
		m_liuGuang.SetActive(false);
	}

	void end1(){
		m_light.SetActive(false);
	}
}
