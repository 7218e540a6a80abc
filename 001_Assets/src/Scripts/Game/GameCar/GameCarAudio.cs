/*
 * Drives a car's sounds: a looping engine, looping space, drift and friction sounds, one-shot hit
 * and prop sounds, and short voice lines that share one source. Start reads the effect volume from
 * the sound manager once, and every source volume set here is scaled by that value. Each frame,
 * Update eases the engine in or out, stops friction some time after EndFrcition, and runs the
 * voice-line pacing. Game-stop events disable whichever sources are active and game-continue
 * events re-enable exactly those. Voice lines pass a shared gate that reopens a few seconds after
 * each line, plus a per-line cooldown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameCarAudio : Controller
{
	/// <summary>
	/// Fetched in Start from the same GameObject; Update reads its mIsSpace and m_IsStop every
	/// frame, so a GameCarPlayer must sit beside this component.
	/// </summary>
	protected GameCarPlayer mCar;

	public AudioSource mEngineEffect;

	public AudioSource mNo2Effect;

	public AudioSource mSpaceEffect;

	public AudioSource mDriftEffect;

	public AudioSource mCollisionEffect;

	public AudioSource mFrcitionEffect;

	public AudioSource mPropsRigidColliderEffect;

	public AudioSource mGirlEffect;

	public AudioSource mNoTimeEffect;

	public AudioSource mDestroyCarEffect;

	public AudioSource mDestroySelfEffect;

	/// <summary>
	/// Gates only the voice lines; mIsPlayCarEffect gates the car and prop sounds, and while it is
	/// false Update keeps the engine stopped.
	/// </summary>
	public bool mIsPlayGrilEffect = true;

	public bool mIsPlayCarEffect = true;

	public AudioSource mFinishLapEffect;

	public AudioClip[] mNo2Clip;

	public AudioClip[] mRandomClip;

	public AudioClip[] mDriftClip;

	public AudioClip[] mOverTakeClip;

	public AudioClip[] mMaxSpeedClip;

	public AudioClip[] mCollideClip;

	public AudioClip[] mColliderClip;

	public AudioClip[] mLastLapClip;

	public AudioClip[] mRankClip;

	public AudioClip[] mPropsSpeedUpClip;

	public AudioClip[] mPropsFixClip;

	public AudioClip[] mShootNo2Clip;

	public AudioClip[] mFullNo2Clip;

	public AudioClip[] mEnoughNo2Clip;

	public AudioClip[] mDestroyTargetClip;

	/// <summary>
	/// True between a game-stop and a game-continue event; the No2 sound and every voice line
	/// refuse to play while it is set.
	/// </summary>
	public bool mIsStopCarEffect;

	/// <summary>
	/// Holds the sources disabled at game stop, so continue re-enables those and no others.
	/// </summary>
	private List<AudioSource> m_StopAudioList = new List<AudioSource>();

	/// <summary>
	/// Snapshot of the effect volume taken in Start; a later change in the sound manager is not
	/// seen here.
	/// </summary>
	private float mVolume;

	/// <summary>
	/// Set by game over; from then on no voice line plays and the cooldown timers stop counting.
	/// </summary>
	private bool m_IsOver;

	/// <summary>
	/// Set by EndFrcition and cleared by StartFrcition; while set, Update counts m_FrcitionTimer
	/// and stops friction after 0.4 s.
	/// </summary>
	private bool IsActiveDisable;

	private float m_FrcitionTimer;

	/// <summary>
	/// Smoothed extra pitch from No2, eased each frame toward the value the caller asks for.
	/// </summary>
	private float mTmpLerpNo2Pitch;

	/// <summary>
	/// Shared voice gate: InitPlay clears it whenever a line plays, and UpdateGirlEffect sets it
	/// again once mGirlEffectSpaceTimer passes mGirlEffectSpaceTime.
	/// </summary>
	private bool m_IsCouldPlay;

	private float mGirlEffectRandomTimer = 6f;

	private float mGirlEffectSpaceTime = 3f;

	/// <summary>
	/// Starts at 2 against a threshold of 3, so the gate first opens about one second after voice
	/// pacing begins.
	/// </summary>
	private float mGirlEffectSpaceTimer = 2f;

	/// <summary>
	/// Set by the start and switch-main-character events; until then UpdateGirlEffect only counts
	/// cooldowns down.
	/// </summary>
	private bool m_IsStartPlayGirl;

	/// <summary>
	/// Per-line cooldowns in seconds: each PlayXEffect sets its own to a fixed value and refuses
	/// while it is above zero. UpdateTimer counts all of them down each frame, and idle timers
	/// simply go negative.
	/// </summary>
	private float mPlayCollideTimer;

	private float mPlayColliderTimer;

	private float mPlayOverTakeTimer;

	private float mPlayDriftTimer;

	private float mPlayDestroyTargetTimer;

	private float mPlayMaxSpeedTimer;

	private float mPlayCurrentRankTimer;

	private float mPlayPropsSpeedUpTimer;

	private float mPlayPropsFixTimer;

	private float mPlayShootNo2Timer;

	private float mPlayFullNo2Timer;

	private float mPlayEnoughNo2Timer;

	/// <summary>
	/// Lets the last-lap line play at most once for this component's lifetime.
	/// </summary>
	private bool IsPlayLastLapEffect;

	private int mLastRank = -1;

	private void Start()
	{
		this.mCar = base.gameObject.GetComponent<GameCarPlayer>();
		// mVolume is still zero at this point, so the engine starts silent and Update then eases
		// it up toward mVolume.
		this.SetEngineUpGear();
		// The engine, finish-lap, self-destroy and rigid-collider sources are not set here and
		// keep their own volume until other code changes it.
		this.mVolume = SoundManager.Singleton().m_SoundEffect.GetVolume();
		this.mNo2Effect.volume = this.mVolume;
		this.mSpaceEffect.volume = this.mVolume;
		this.mDriftEffect.volume = this.mVolume;
		this.mCollisionEffect.volume = this.mVolume;
		this.mFrcitionEffect.volume = this.mVolume;
		this.mGirlEffect.volume = this.mVolume;
		this.mNoTimeEffect.volume = this.mVolume;
		this.mDestroyCarEffect.volume = this.mVolume;
	}

	private void OnEnable()
	{
		// Both the switch-main-character and game-start events enable voice lines through
		// OnListenStartUI.
		base.RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_SWITCH_MAINACHARACTER, new RegistFunction(this.OnListenStartUI));
		base.RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_STOP, new RegistFunction(this.OnListenGameStop));
		base.RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_CONTINUE, new RegistFunction(this.OnListenGameContinue));
		base.RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_START, new RegistFunction(this.OnListenStartUI));
		base.RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_OVER, new RegistFunction(this.OnListenGameOver));
	}

	private void OnDisable()
	{
		base.UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_SWITCH_MAINACHARACTER, new RegistFunction(this.OnListenStartUI));
		base.UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_STOP, new RegistFunction(this.OnListenGameStop));
		base.UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_CONTINUE, new RegistFunction(this.OnListenGameContinue));
		base.UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_START, new RegistFunction(this.OnListenStartUI));
		base.UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_OVER, new RegistFunction(this.OnListenGameOver));
	}

	/// <summary>
	/// The engine is listed when its component is enabled, not when it is playing, because Update
	/// stops and restarts it on its own. The other loops are listed only when playing. Disabling
	/// the components silences them.
	/// </summary>
	private object OnListenGameStop(object pSender)
	{
		if (this.mEngineEffect.enabled)
		{
			this.m_StopAudioList.Add(this.mEngineEffect);
		}
		if (this.mSpaceEffect.isPlaying)
		{
			this.m_StopAudioList.Add(this.mSpaceEffect);
		}
		if (this.mDriftEffect.isPlaying)
		{
			this.m_StopAudioList.Add(this.mDriftEffect);
		}
		if (this.mGirlEffect.isPlaying)
		{
			this.m_StopAudioList.Add(this.mGirlEffect);
		}
		if (this.mNoTimeEffect.isPlaying)
		{
			this.m_StopAudioList.Add(this.mNoTimeEffect);
		}
		if (this.mFrcitionEffect.isPlaying)
		{
			this.m_StopAudioList.Add(this.mFrcitionEffect);
		}
		for (int i = 0; i < this.m_StopAudioList.Count; i++)
		{
			this.m_StopAudioList[i].enabled = false;
		}
		this.mIsStopCarEffect = true;
		return null;
	}

	/// <summary>
	/// The isPlaying check lets callers invoke this every frame without restarting the sound.
	/// </summary>
	public void PlayNoTimeEffect()
	{
		if (this.mIsPlayCarEffect && !this.mNoTimeEffect.isPlaying)
		{
			this.mNoTimeEffect.Play();
		}
	}

	public void StopNoTimeEffect()
	{
		if (this.mNoTimeEffect.isPlaying)
		{
			this.mNoTimeEffect.Stop();
		}
	}

	private object OnListenGameOver(object pSender)
	{
		this.m_IsOver = true;
		return null;
	}

	/// <summary>
	/// Clearing the list after re-enabling means the next stop starts from an empty list. Update
	/// resumes the engine because it checks isPlaying each frame.
	/// </summary>
	private object OnListenGameContinue(object pSender)
	{
		for (int i = 0; i < this.m_StopAudioList.Count; i++)
		{
			this.m_StopAudioList[i].enabled = true;
		}
		this.m_StopAudioList.Clear();
		this.mIsStopCarEffect = false;
		return null;
	}

	public void InitWithCarEngineAudio(string Name)
	{
		// If loading fails the clip stays null and nothing plays; Update then keeps trying to play
		// the clipless source.
		this.mEngineEffect.clip = ResourcesManager.Singleton().LoadAudioObj(Name);
		if (this.mEngineEffect.clip != null)
		{
			this.mEngineEffect.Play();
		}
	}

	public void PlayNo2Effect(int No2Level)
	{
		if (!this.mIsPlayCarEffect || this.mIsStopCarEffect)
		{
			return;
		}
		// The level maps to an index: with 3 clips, level 1 gives 0, level 5 is clamped to 2, and
		// 0 or below gives 0. The array must not be empty.
		this.mNo2Effect.clip = this.mNo2Clip[Mathf.Clamp(No2Level - 1, 0, this.mNo2Clip.Length - 1)];
		this.mNo2Effect.Play();
	}

	public void StartSpace(float Volume)
	{
		if (!this.mIsPlayCarEffect)
		{
			return;
		}
		if (!this.mSpaceEffect.isPlaying)
		{
			this.mSpaceEffect.Play();
		}
		// Example: Volume 0.5 with mVolume 0.8 gives 0.4. Volume 0.3 falls under 0.35 and is
		// muted, but the loop keeps playing so it can fade back without a restart.
		this.mSpaceEffect.volume = Volume * this.mVolume;
		if (Volume < 0.35f)
		{
			this.mSpaceEffect.volume = 0f;
		}
	}

	public void EndSpace()
	{
		if (this.mSpaceEffect.isPlaying)
		{
			this.mSpaceEffect.Stop();
		}
	}

	public void PlayCollisionEffect()
	{
		if (!this.mIsPlayCarEffect)
		{
			return;
		}
		this.mCollisionEffect.Play();
	}

	public void PlayDestroyCarEffect()
	{
		if (!this.mIsPlayCarEffect)
		{
			return;
		}
		this.mDestroyCarEffect.Play();
	}

	public void PlayFinishLapEffect()
	{
		if (!this.mIsPlayCarEffect)
		{
			return;
		}
		this.mFinishLapEffect.Play();
	}

	public void PlayDestroySelfEffect()
	{
		if (!this.mIsPlayCarEffect)
		{
			return;
		}
		this.mDestroySelfEffect.Play();
	}

	public void PlayRigidColliderEffect()
	{
		if (!this.mIsPlayCarEffect)
		{
			return;
		}
		this.mPropsRigidColliderEffect.Play();
	}

	public void StartDrift(float Volume)
	{
		if (!this.mIsPlayCarEffect)
		{
			return;
		}
		if (!this.mDriftEffect.isPlaying)
		{
			this.mDriftEffect.Play();
		}
		this.mDriftEffect.volume = Volume * this.mVolume;
		// Starting a drift ends the space loop so the two never overlap.
		this.EndSpace();
	}

	public void StartFrcition(float Volume)
	{
		if (!this.mIsPlayCarEffect)
		{
			return;
		}
		if (!this.mFrcitionEffect.isPlaying)
		{
			this.mFrcitionEffect.Play();
		}
		// Clearing this cancels a stop that an earlier EndFrcition still had pending.
		this.IsActiveDisable = false;
		this.mDriftEffect.volume = Volume * this.mVolume;
	}

	public void EndFrcition()
	{
		// The stop is deferred: Update stops friction 0.4 s later unless StartFrcition is called
		// again first.
		this.IsActiveDisable = true;
		this.m_FrcitionTimer = 0f;
	}

	public void EndDrift()
	{
		if (this.mDriftEffect.isPlaying)
		{
			this.mDriftEffect.Stop();
		}
	}

	public void SetEngineEffectPitch(float Speed, float MaxSpeed)
	{
		// Example: Speed 50 of MaxSpeed 100 gives 1 + 0.9 = 1.9. From about 111% of MaxSpeed on,
		// the pitch is capped at 3.
		this.mEngineEffect.pitch = Mathf.Clamp(1f + Speed * 1.8f / MaxSpeed, 1f, 3f);
	}

	public void SetEngineEffectPitch(float Speed, float MaxSpeed, float MinRadio, float MaxRadio, float No2AddRadio)
	{
		// Guards the Speed / MaxSpeed division below by silencing the pitch.
		if (MaxSpeed == 0f)
		{
			this.mEngineEffect.pitch = 0f;
			return;
		}
		this.mTmpLerpNo2Pitch = Mathf.Lerp(this.mTmpLerpNo2Pitch, No2AddRadio, Time.deltaTime * 5f);
		// Pitch rises linearly from MinRadio to MaxRadio with speed, and the No2 bonus only raises
		// the ceiling. Example: Min 1, Max 2, Speed 150 of 120 gives 2.25, which is capped at 2
		// with no bonus but allowed with a bonus of 0.5.
		this.mEngineEffect.pitch = Mathf.Clamp((MaxRadio - MinRadio) * (Speed / MaxSpeed) + MinRadio, MinRadio, MaxRadio + this.mTmpLerpNo2Pitch);
	}

	public void SetEngineUpGear()
	{
		// Update keeps easing the engine toward the full mVolume, so this 0.8 dip fades back on
		// its own.
		this.mEngineEffect.volume = 0.8f * this.mVolume;
	}

	public void StopEngineUpGear()
	{
		this.mEngineEffect.volume = 1f * this.mVolume;
	}

	private void Update()
	{
		this.UpdateGirlEffect();
		// In space mode, with car sounds off, or while the car is stopped, the engine is dropped
		// to 0.08 of the volume and stopped. Otherwise it is restarted and eased toward mVolume.
		if (this.mEngineEffect.enabled && (this.mCar.mIsSpace || !this.mIsPlayCarEffect || this.mCar.m_IsStop))
		{
			this.mEngineEffect.volume = 0.08f * this.mVolume;
			if (this.mEngineEffect.isPlaying)
			{
				this.mEngineEffect.Stop();
			}
		}
		else if (this.mEngineEffect.enabled)
		{
			if (!this.mEngineEffect.isPlaying)
			{
				this.mEngineEffect.Play();
			}
			// Lerp with deltaTime as the factor: at 60 fps each frame closes about 1/60 of the
			// remaining gap.
			this.mEngineEffect.volume = Mathf.Lerp(this.mEngineEffect.volume, this.mVolume, Time.deltaTime);
		}
		if (!this.IsActiveDisable)
		{
			return;
		}
		this.m_FrcitionTimer += Time.deltaTime;
		// The 0.4 s delay is skipped when car sounds are off, so friction stops at once.
		if (this.m_FrcitionTimer < 0.4f && this.mIsPlayCarEffect)
		{
			return;
		}
		// The enabled check leaves a source disabled by game stop alone until continue re-enables
		// it.
		if (this.mFrcitionEffect.enabled && this.mFrcitionEffect.isPlaying)
		{
			this.mFrcitionEffect.Stop();
		}
	}

	public void StartPropsAudioNo2()
	{
		if (!this.mIsPlayCarEffect)
		{
			return;
		}
		// Prop sounds go through the shared sound manager by name rather than through this car's
		// sources; every call passes -1f as the second argument.
		SoundManager.Singleton().m_SoundEffect.Play("Props_No2", -1f);
	}

	public void StartPropsAudioGold()
	{
		if (!this.mIsPlayCarEffect)
		{
			return;
		}
		SoundManager.Singleton().m_SoundEffect.Play("Props_Gold", -1f);
	}

	public void StartPropsAudioFix()
	{
		if (!this.mIsPlayCarEffect)
		{
			return;
		}
		SoundManager.Singleton().m_SoundEffect.Play("Props_Fix", -1f);
	}

	public void StartPropsAudioSpeedUP()
	{
		if (!this.mIsPlayCarEffect)
		{
			return;
		}
		SoundManager.Singleton().m_SoundEffect.Play("Props_SpeedUP", -1f);
	}

	public void StartPropsAudioAddTime()
	{
		if (!this.mIsPlayCarEffect)
		{
			return;
		}
		SoundManager.Singleton().m_SoundEffect.Play("Props_AddTime", -1f);
	}

	public void StartPropsAudioShootMissile()
	{
		if (!this.mIsPlayCarEffect)
		{
			return;
		}
		SoundManager.Singleton().m_SoundEffect.Play("Props_Missile", -1f);
	}

	public void StartPropsAudioBox()
	{
		if (!this.mIsPlayCarEffect)
		{
			return;
		}
		LogManager.Log("PlayBoxTrigger");
		SoundManager.Singleton().m_SoundEffect.Play("Props_Box", -1f);
	}

	public void StartPropsNoHurt()
	{
		if (!this.mIsPlayCarEffect)
		{
			return;
		}
		SoundManager.Singleton().m_SoundEffect.Play("Props_NoHurt", -1f);
	}

	public void StartPropsPickItem()
	{
		if (!this.mIsPlayCarEffect)
		{
			return;
		}
		SoundManager.Singleton().m_SoundEffect.Play("Props_Chests", -1f);
	}

	private void UpdateGirlEffect()
	{
		if (this.m_IsOver)
		{
			return;
		}
		// Cooldowns tick before the start check, so they run down even before voice lines are
		// enabled.
		this.UpdateTimer();
		if (!this.m_IsStartPlayGirl)
		{
			return;
		}
		this.mGirlEffectSpaceTimer += Time.deltaTime;
		if (this.mGirlEffectSpaceTimer > this.mGirlEffectSpaceTime)
		{
			this.m_IsCouldPlay = true;
		}
		else
		{
			// While the gate is closed, the random timer is held at zero. Example: after a line at
			// t=0 the gate reopens after t=3, and a random line comes after t=23 unless another
			// line plays first.
			this.mGirlEffectRandomTimer = 0f;
		}
		this.mGirlEffectRandomTimer += Time.deltaTime;
		if (this.mGirlEffectRandomTimer > 20f && this.m_IsCouldPlay)
		{
			this.mGirlEffectRandomTimer = 0f;
			this.PlayRandomEffect();
		}
	}

	private void PlayRandomEffect()
	{
		if (!this.mIsPlayGrilEffect)
		{
			return;
		}
		// Every voice line calls InitPlay first, closing the shared gate and restarting its
		// spacing timer.
		this.InitPlay();
		this.mGirlEffect.clip = this.mRandomClip[UnityEngine.Random.Range(0, this.mRandomClip.Length)];
		this.mGirlEffect.Play();
	}

	public void PlayCollideEffect()
	{
		// Five checks in turn: game not over, gate open, this line's cooldown expired, voice
		// enabled, game not stopped. All timed lines use the same pattern and differ only in clip
		// array and cooldown.
		if (this.m_IsOver || !this.m_IsCouldPlay || this.mPlayCollideTimer > 0f || !this.mIsPlayGrilEffect || this.mIsStopCarEffect)
		{
			return;
		}
		this.InitPlay();
		// Each line has its own cooldown: 20 s here, 22 for overtake and fix, 26 for drift, 16 for
		// destroy target, 25 for max speed, 24 for both No2 lines, 30 for enough No2.
		this.mPlayCollideTimer = 20f;
		this.mGirlEffect.clip = this.mCollideClip[UnityEngine.Random.Range(0, this.mCollideClip.Length)];
		// Every voice line shares mGirlEffect, so playing one replaces the clip of any line still
		// sounding.
		this.mGirlEffect.Play();
	}

	public void PlayColliderEffect()
	{
		if (this.m_IsOver || !this.m_IsCouldPlay || this.mPlayColliderTimer > 0f || !this.mIsPlayGrilEffect || this.mIsStopCarEffect)
		{
			return;
		}
		this.InitPlay();
		this.mPlayColliderTimer = 20f;
		this.mGirlEffect.clip = this.mColliderClip[UnityEngine.Random.Range(0, this.mColliderClip.Length)];
		this.mGirlEffect.Play();
	}

	public void PlayOverTakeEffect()
	{
		if (this.m_IsOver || !this.m_IsCouldPlay || this.mPlayOverTakeTimer > 0f || !this.mIsPlayGrilEffect || this.mIsStopCarEffect)
		{
			return;
		}
		this.InitPlay();
		this.mPlayOverTakeTimer = 22f;
		this.mGirlEffect.clip = this.mOverTakeClip[UnityEngine.Random.Range(0, this.mOverTakeClip.Length)];
		this.mGirlEffect.Play();
	}

	public void PlayDriftEffect()
	{
		if (this.m_IsOver || !this.m_IsCouldPlay || this.mPlayDriftTimer > 0f || !this.mIsPlayGrilEffect || this.mIsStopCarEffect)
		{
			return;
		}
		this.InitPlay();
		this.mPlayDriftTimer = 26f;
		this.mGirlEffect.clip = this.mDriftClip[UnityEngine.Random.Range(0, this.mDriftClip.Length)];
		this.mGirlEffect.Play();
	}

	public void PlayDestroyTargetEffect()
	{
		if (this.m_IsOver || !this.m_IsCouldPlay || this.mPlayDestroyTargetTimer > 0f || !this.mIsPlayGrilEffect || this.mIsStopCarEffect)
		{
			return;
		}
		this.InitPlay();
		this.mPlayDestroyTargetTimer = 16f;
		int num = UnityEngine.Random.Range(0, this.mDestroyTargetClip.Length);
		this.mGirlEffect.clip = this.mDestroyTargetClip[num];
		this.mGirlEffect.Play();
	}

	public void PlayMaxSpeedEffect()
	{
		if (this.m_IsOver || !this.m_IsCouldPlay || this.mPlayMaxSpeedTimer > 0f || !this.mIsPlayGrilEffect || this.mIsStopCarEffect)
		{
			return;
		}
		this.InitPlay();
		this.mPlayMaxSpeedTimer = 25f;
		int num = UnityEngine.Random.Range(0, this.mMaxSpeedClip.Length);
		this.mGirlEffect.clip = this.mMaxSpeedClip[num];
		this.mGirlEffect.Play();
	}

	public void PlayRankEffect(int RankNum)
	{
	}

	public void PlayPropsSpeedUpEffect()
	{
		if (this.m_IsOver || !this.m_IsCouldPlay || this.mPlayPropsSpeedUpTimer > 0f || !this.mIsPlayGrilEffect || this.mIsStopCarEffect)
		{
			return;
		}
		this.InitPlay();
		this.mPlayPropsSpeedUpTimer = 20f;
		int num = UnityEngine.Random.Range(0, this.mPropsSpeedUpClip.Length);
		this.mGirlEffect.clip = this.mPropsSpeedUpClip[num];
		this.mGirlEffect.Play();
	}

	public void PlayPropsFixEffect()
	{
		if (this.m_IsOver || !this.m_IsCouldPlay || this.mPlayPropsFixTimer > 0f || !this.mIsPlayGrilEffect || this.mIsStopCarEffect)
		{
			return;
		}
		this.InitPlay();
		this.mPlayPropsFixTimer = 22f;
		int num = UnityEngine.Random.Range(0, this.mPropsFixClip.Length);
		this.mGirlEffect.clip = this.mPropsFixClip[num];
		this.mGirlEffect.Play();
	}

	public void PlayShootNo2Effect()
	{
		if (this.m_IsOver || !this.m_IsCouldPlay || this.mPlayShootNo2Timer > 0f || !this.mIsPlayGrilEffect || this.mIsStopCarEffect)
		{
			return;
		}
		this.InitPlay();
		this.mPlayShootNo2Timer = 24f;
		int num = UnityEngine.Random.Range(0, this.mShootNo2Clip.Length);
		this.mGirlEffect.clip = this.mShootNo2Clip[num];
		this.mGirlEffect.Play();
	}

	public void PlayFullNo2Effect()
	{
		if (this.m_IsOver || !this.m_IsCouldPlay || this.mPlayFullNo2Timer > 0f || !this.mIsPlayGrilEffect || this.mIsStopCarEffect)
		{
			return;
		}
		this.InitPlay();
		this.mPlayFullNo2Timer = 24f;
		int num = UnityEngine.Random.Range(0, this.mFullNo2Clip.Length);
		this.mGirlEffect.clip = this.mFullNo2Clip[num];
		this.mGirlEffect.Play();
	}

	public void PlayEnoughNo2Effect()
	{
		if (this.m_IsOver || !this.m_IsCouldPlay || this.mPlayEnoughNo2Timer > 0f || !this.mIsPlayGrilEffect || this.mIsStopCarEffect)
		{
			return;
		}
		this.InitPlay();
		this.mPlayEnoughNo2Timer = 30f;
		int num = UnityEngine.Random.Range(0, this.mEnoughNo2Clip.Length);
		this.mGirlEffect.clip = this.mEnoughNo2Clip[num];
		this.mGirlEffect.Play();
	}

	public void PlayLastLapEffect()
	{
		// Uses a one-time flag where the other lines use a cooldown, so after it fires it never
		// plays again.
		if (this.m_IsOver || !this.m_IsCouldPlay || this.IsPlayLastLapEffect || !this.mIsPlayGrilEffect || this.mIsStopCarEffect)
		{
			return;
		}
		this.InitPlay();
		this.IsPlayLastLapEffect = true;
		this.mGirlEffect.clip = this.mLastLapClip[UnityEngine.Random.Range(0, this.mLastLapClip.Length)];
		this.mGirlEffect.Play();
	}

	/// <summary>
	/// The timers are never clamped; the checks test only whether a timer is above zero, so
	/// negative values just mean ready.
	/// </summary>
	private void UpdateTimer()
	{
		this.mPlayCollideTimer -= Time.deltaTime;
		this.mPlayColliderTimer -= Time.deltaTime;
		this.mPlayOverTakeTimer -= Time.deltaTime;
		this.mPlayDriftTimer -= Time.deltaTime;
		this.mPlayMaxSpeedTimer -= Time.deltaTime;
		this.mPlayCurrentRankTimer -= Time.deltaTime;
		this.mPlayPropsSpeedUpTimer -= Time.deltaTime;
		this.mPlayPropsFixTimer -= Time.deltaTime;
		this.mPlayShootNo2Timer -= Time.deltaTime;
		this.mPlayFullNo2Timer -= Time.deltaTime;
		this.mPlayEnoughNo2Timer -= Time.deltaTime;
		this.mPlayDestroyTargetTimer -= Time.deltaTime;
	}

	private void InitPlay()
	{
		this.m_IsCouldPlay = false;
		this.mGirlEffectSpaceTimer = 0f;
	}

	private object OnListenStartUI(object pSender)
	{
		this.m_IsStartPlayGirl = true;
		return null;
	}

	/// <summary>
	/// Turns voice pacing off again; UpdateGirlEffect then only runs cooldowns until a start event
	/// sets the flag.
	/// </summary>
	private object OnListenSwitchCar(object pSender)
	{
		this.m_IsStartPlayGirl = false;
		return null;
	}
}
