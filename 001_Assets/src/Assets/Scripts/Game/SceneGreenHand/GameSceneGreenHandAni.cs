/*
 * Sets up a scripted scene: a coroutine waits half a second, then activates and configures the
 * player car, gives it to the second camera and reports the scene finished. The public methods
 * pass the steering angle, boost level and drift state to that car.
 */
using UnityEngine;
using System.Collections;

public class GameSceneGreenHandAni : GameSceneBase
{
    public GameCarPlayer m_Car;
	public GameCameraFix m_CameraFix;
	public GameCameraMainGame m_CameraNo2;

	public GameSceneGreenHandAni()
	{
	}

	public override void InitSceneStart(object pSender)
	{
		StartCoroutine(Init());
		// Runs before InitCarPlayer, because the coroutine stops at its first yield and only
		// continues half a second later.
		base.InitSceneStart(pSender);
	}

	private IEnumerator Init()
	{
		yield return new WaitForSeconds(0.5f);
		InitCarPlayer();
	}

	private void InitCarPlayer()
	{
		m_Car.gameObject.SetActive(true);
		m_Car.InitCar(1017, 1,
			0,
			0,
			null,
			null,
			1,
			600f,
			false,
			false,
			140f,
			false,
			EGameCarNetType.None,
			true);
		m_Car.SetIsStop(false);
		m_Car.SetIsControlByAI(false);
		m_CameraFix.mCameraFixFactor = 1.50f;
		m_CameraFix.IsFixRotate = true;
		m_CameraNo2.mCar = m_Car;
		m_CameraNo2.IsRefresh = true;

		InitSceneOver();
	}

	public void SetWheelAngle(float TargetAngle)
	{
		m_Car.SetWheelAngle(TargetAngle);
	}

	public void SetNo2()
	{
		m_Car.SetNo2Level(1, 0.6f);
	}

	public void SetDrift(bool IsDrift)
	{
		m_Car.mIsDrift = IsDrift;
	}
}
