/*
 * Runs the player car in pursuit mode. Awake creates a damage effect as a child of the car. SetHP
 * ends the game in failure once HP falls below 0.05. MakeGameOver sends the game-over event, stops
 * the speed effect, audio and friction effects, and shows the destruction effect only on failure.
 * FixedUpdate steps the car while the game runs, and applies the break effect once the car is
 * destroyed.
 */
using UnityEngine;

public class GameCarPlayerPursue : GameCarPlayer {
    public GameCarPlayerPursue():base() {
    }

    protected override void Awake() {
        base.Awake();

        // The effect is loaded by name and instantiated, then parented under this car so that it
        // follows it.
        mHurtEffect = (Instantiate(ResourcesManager.Singleton().LoadGameEffectObj("Car_Damage")) as GameObject).GetComponent<EffectCarDestroy>();
        OtherTool.FixTransformParent(transform, mHurtEffect.transform);
        mHurtEffect.name = "Car_DamageEffect";
    }

    protected override void MakeGameOver(bool IsSuccess) {
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_OVER, IsSuccess);

        if (mFastEffect != null) {
            mFastEffect.StopFastEffect();
        }

        if (mAudio != null) mAudio.mIsPlayGrilEffect = false;

        if (mAudio != null) mAudio.mIsPlayCarEffect = false;

        if (mColliderEffect != null) {
            mColliderEffect.StopFrictionEffect();
        }

        if (mHurtEffect != null && !IsSuccess) {
            mHurtEffect.ShowDestroyEffect();
        }
    }

    public override void SetHP(float HPValue)
    {
        base.SetHP(HPValue);
        // Once the game is over, later HP changes cannot trigger game over again.
        if (m_IsOver)
        {
            return;
        }

        if (mHP < 0.05f) {
            if (mAudio != null)
            {
                mAudio.PlayDestroySelfEffect();
            }
            SetGameOver(false);
            mSpaceSpeed = 0.95f;
        }
    }

    protected override void FixedUpdate() {
        if (Time.timeScale >= 0.05f && !m_IsStop && !m_IsDestroy) {
            UpdateCar(Time.fixedDeltaTime) ;
        } else if(m_IsDestroy) {
            // A destroyed car always fails the first test, so it applies the break effect at any
            // time scale.
            ApplyBreakEffect();
        }

    }
}
