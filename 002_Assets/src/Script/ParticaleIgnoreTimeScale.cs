using UnityEngine;


/// <summary>
/// 粒子忽略时间缩放
/// </summary>
public class ParticaleIgnoreTimeScale : MonoBehaviour {
	
	double lastTime;

	ParticleSystem particle;

	/// <summary>
	/// Is call Awake
	/// </summary>
	void Awake(){
		particle = GetComponent<ParticleSystem>();
	}
	
	/// <summary>
	/// Is Call Start
	/// </summary>
	// Use this for initialization
	void Start () {
		lastTime = Time.realtimeSinceStartup;
	}
	
	/// <summary>
	/// Is Call Update
	/// </summary>
	// Update is called once per frame
	void Update () {
		float deltaTime = Time.realtimeSinceStartup - (float)lastTime;
		particle.Simulate(deltaTime, true, false);
		lastTime = Time.realtimeSinceStartup;
	}
	
}
