/*
 * Listens for the skill-active and skill-inactive fight events between OnEnable and OnDisable.
 * Activation shows TargetEffect and starts a countdown whose length comes from the event. Update
 * uses that countdown to fade the tint alpha of the cached mesh renderers from their original
 * values toward zero. Deactivation hides the effect and stops the fade.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectCarNoHurt : Controller {
    public GameObject TargetEffect;
    public Renderer[] cacheRender;
    private List<Color> OriginColor = new List<Color>();
    private List<float> OriginAlpha = new List<float>();
    private float mOriginTime;
    private float mHideTimer;
    private bool mIsUpdateTimer;

	// Use this for initialization
	void OnEnable () {
        RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_ACTIVE_SKILL, OnHandleActiveNoHurtSkill);
        RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_INACTIVE_SKILL, OnHandleInActiveNoHurtSkill);
	}

    void OnDisable() {
        UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_ACTIVE_SKILL, OnHandleActiveNoHurtSkill);
        UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_INACTIVE_SKILL, OnHandleInActiveNoHurtSkill);
    }

    void Start() {
        // Each renderer gets its own material copy, so changing alpha touches only this instance.
        // The original tint and alpha are stored in lists that share indexes with cacheRender.
        cacheRender = transform.GetChild(0).GetChild(0).GetComponentsInChildren<MeshRenderer>();
        for (int i = 0; i < cacheRender.Length; i++) {
            cacheRender[i].material = new Material(cacheRender[i].sharedMaterial);
            OriginColor.Add(cacheRender[i].sharedMaterial.GetColor("_TintColor"));
            OriginAlpha.Add(OriginColor[OriginColor.Count - 1].a);
        }
        transform.GetChild(0).gameObject.SetActive(false);
    }

    private object OnHandleActiveNoHurtSkill(object pSender) {

        //渐变时间
        TargetEffect.SetActive(true);
        mIsUpdateTimer = true;
        // The event sender is unboxed as a float duration. mOriginTime keeps the full length while
        // mHideTimer counts down.
        mOriginTime = (float)pSender;
        mHideTimer = (float)pSender;

        return null;
    }

    private object OnHandleInActiveNoHurtSkill(object pSender) {
        TargetEffect.SetActive(false);
        mIsUpdateTimer = false;

        return null;
    }

    void Update() {
        if (!mIsUpdateTimer) {
            return;
        }
        //渐隐
        mHideTimer -= Time.deltaTime;
        if (mHideTimer < 0) {
            mIsUpdateTimer = false;
        } else {
            // The scale is the time left divided by the total: 1.5 s left of 3 s gives 0.5 × each
            // original alpha. When the timer drops below zero, updating stops without a final set,
            // so the last alpha stays.
            SetAlpha(Mathf.Clamp01(mHideTimer / mOriginTime));
        }
    }

    private void SetAlpha(float AlphaValue) {
        for (int i = 0; i < cacheRender.Length; i++) {
            // Only OriginColor is overwritten. OriginAlpha keeps the starting alpha, so repeated
            // calls do not compound.
            OriginColor[i] = new Color(OriginColor[i].r, OriginColor[i].g, OriginColor[i].b, AlphaValue * OriginAlpha[i]);
            cacheRender[i].material.SetColor("_TintColor", OriginColor[i]);
        }
    }
}
