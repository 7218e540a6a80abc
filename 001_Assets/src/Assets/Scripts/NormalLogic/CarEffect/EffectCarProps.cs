/*
 * Plays pickup particle effects on a car. The fixed No2, Fix, SpeedUP and AddTime systems are
 * stopped on wake and later played in place. Gold, No2-shoot and HP-shoot effects come from pooled
 * prefab instances through GetFreeEffect. Shoot effects are also tracked in mCacheShootEffect,
 * where Update keeps each one at the car's position while it plays and drops it once finished.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectCarProps : MonoBehaviour {
    public ParticleSystem m_EffectPropsNo2;
    public GameObject m_EffectPropsGold;
    public GameObject m_EffectPropsNo2Shoot;
    public GameObject m_EffectPropsHPShoot;

    public ParticleSystem m_EffectPropsFix;
    public ParticleSystem m_EffectPropsSpeedUP;
    public ParticleSystem m_EffectPropsAddTime;

    private Transform m_InitNode;

    //Plus,Gold
    private List<ParticleSystem> m_EffectGoldList = new List<ParticleSystem>();

    //NO2 发射特效队列
    private List<ParticleSystem> m_EffectShootNo2List = new List<ParticleSystem>();

    //NO2 发射特效缓存队列
    private List<ParticleSystem> mCacheShootEffect = new List<ParticleSystem>();
    private List<ParticleSystem> mCacheRemoveShootEffect = new List<ParticleSystem>();

    private List<ParticleSystem> m_EffectList = new List<ParticleSystem>();

    void Awake() {
        m_EffectPropsNo2.Stop();
        m_EffectPropsFix.Stop();
        m_EffectPropsSpeedUP.Stop();
        m_EffectPropsAddTime.Stop();

        m_InitNode = transform.FindChild("PropsEffect");
    }


    //Show NO2 ObtainEffect
    public void ShowEffectPropsNo2() {
        m_EffectPropsNo2.Play();
    }

    public void ShowEffectPropsGold() {
        GetFreeEffect(m_EffectPropsGold).Play();
    }

    public void ShowShootEffectPropsNo2(Vector3 Forward) {
        var EffectShootNo2 = GetFreeEffect(m_EffectPropsNo2Shoot);
        // The particle system is child 0 of its instance, so the instance root is the one moved to
        // the car and turned to face the normalized Forward.
        EffectShootNo2.transform.parent.transform.position = transform.position;
        EffectShootNo2.transform.parent.forward = Forward.normalized;
        EffectShootNo2.Play();
        mCacheShootEffect.Add(EffectShootNo2);
    }

    public void ShowShootEffectPropsHP(Vector3 Forward) {
        var TargetEffect = GetFreeEffect(m_EffectPropsHPShoot);
        TargetEffect.transform.parent.transform.position = transform.position;
        TargetEffect.transform.parent.forward = Forward.normalized;
        TargetEffect.Play();
        mCacheShootEffect.Add(TargetEffect);
    }

    void Update() {
        // Finished effects are gathered into a second list and removed after the loop, because
        // removing during the indexed loop would skip entries.
        for (int i = 0; i < mCacheShootEffect.Count; i++) {
            if (mCacheShootEffect[i].isPlaying) {
                mCacheShootEffect[i].transform.position = transform.position;
            } else {
                mCacheRemoveShootEffect.Add(mCacheShootEffect[i]);
            }
        }
        if (mCacheRemoveShootEffect.Count > 0) {
            for (int i = 0; i < mCacheRemoveShootEffect.Count; i++) {
                mCacheShootEffect.Remove(mCacheRemoveShootEffect[i]);
            }
            mCacheRemoveShootEffect.Clear();
        }
    }

    //Show Fix ObtainEffect
    public void ShowEffectPropsFix() {
        m_EffectPropsFix.Play();
    }

    //Show SpeedUP ObtainEffect
    public void ShowEffectPropsSpeedUP() {
        m_EffectPropsSpeedUP.Play();
    }

    //Show AddTime ObtainEffect
    public void ShowEffectPropsAddTime() {
        m_EffectPropsAddTime.Play();
    }

    /// <summary>
    /// A stopped gold system is reused if one exists. Otherwise a new instance is made and handed
    /// to OtherTool.FixTransformParent with the "PropsEffect" child.
    /// </summary>
    private ParticleSystem GetFreeGoldEffect() {
        for (int i = 0; i < m_EffectGoldList.Count; i++) {
            if (!m_EffectGoldList[i].isPlaying) {
                return m_EffectGoldList[i];
            }
        }
        m_EffectGoldList.Add(((GameObject)Instantiate(m_EffectPropsGold)).transform.GetChild(0).GetComponent<ParticleSystem>());
        //Set Effect pos
        OtherTool.FixTransformParent(m_InitNode, m_EffectGoldList[m_EffectGoldList.Count - 1].transform.parent);
        return m_EffectGoldList[m_EffectGoldList.Count - 1];
    }

    /// <summary>
    /// This follows the same reuse rule as the gold pool, except that new No2-shoot instances are
    /// handed over with this car's parent.
    /// </summary>
    private ParticleSystem GetFreeShoowNo2Effect() {
        for (int i = 0; i < m_EffectShootNo2List.Count; i++) {
            if (!m_EffectShootNo2List[i].isPlaying) {
                return m_EffectShootNo2List[i];
            }
        }
        m_EffectShootNo2List.Add(((GameObject)Instantiate(m_EffectPropsNo2Shoot)).transform.GetChild(0).GetComponent<ParticleSystem>());
        //Set Effect pos
        OtherTool.FixTransformParent(transform.parent, m_EffectShootNo2List[m_EffectShootNo2List.Count - 1].transform.parent);
        return m_EffectShootNo2List[m_EffectShootNo2List.Count - 1];
    }

    /// <summary>
    /// A single pool holds every prefab. Entries are matched by the prefab name given to them at
    /// creation, so only a stopped system made from the same prefab is reused; otherwise a new one
    /// is made and returned for the caller to play.
    /// </summary>
    private ParticleSystem GetFreeEffect(GameObject TargetPrefab) {
        for (int i = 0; i < m_EffectList.Count; i++) {
            if (!m_EffectList[i].isPlaying && m_EffectList[i].name == TargetPrefab.name) {
                return m_EffectList[i];
            }
        }
        m_EffectList.Add(((GameObject)Instantiate(TargetPrefab)).transform.GetChild(0).GetComponent<ParticleSystem>());
        //Set Effect pos
        OtherTool.FixTransformParent(transform.parent, m_EffectList[m_EffectList.Count - 1].transform.parent);
        m_EffectList[m_EffectList.Count - 1].name = TargetPrefab.name;
        return m_EffectList[m_EffectList.Count - 1];
    }
}
