/*
 * Shows staged No2 effects on a car: per-step instances under each child of "No2EffectPos",
 * forward effects under "No2Effect", shoot effects and turbine effects. Start builds one effect
 * per prefab for each position child. InitWithCatID builds the forward, shoot and turbine effects,
 * depending on the quality level and the AI flag. ShowNo2Effect only ever raises the step, turns
 * the nodes on and applies the step; StopNo2Effect hides everything and resets the step so a new
 * sequence can begin.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectCarNo2 : MonoBehaviour {
    public GameObject[] m_No2EffectPrefab;
    public GameObject[] m_No2EffectPrefabLow;

    private Transform m_No2EffectNode;
    private Transform m_No2ForwardEffectNode;
    private Transform m_No2TurbineEffectNode;
    public  GameObject m_ShootEffect;

    /// <summary>
    /// One inner list per child of the effect position node, each holding one instance per prefab
    /// index, so index j means the same step in every inner list.
    /// </summary>
    private List<List<GameObject>> m_EffectList = new List<List<GameObject>>();
    private List<GameObject> m_ForwardEffectList = new List<GameObject>();
    private List<EffectCarNo2ShootEffect> m_ShootEffectList = new List<EffectCarNo2ShootEffect>();

    /// <summary>
    /// -1 means no step is shown; ShowNo2Effect ignores any step that is not greater than this.
    /// </summary>
    private int CurrentStep = -1;
    private bool IsPlay = false;

    private List<EffectTurbine> mCacheTurbineList = new List<EffectTurbine>();
    // Use this for initialization
    void Start() {
        m_No2EffectNode = OtherTool.GetChildWithName("No2EffectPos", this.transform);
        if (m_No2EffectNode == null) {
            return;
        }
        for (int i = 0; i < m_No2EffectNode.childCount; i++) {
            //PreEffect GameObject
            List<GameObject> EffectList = new List<GameObject>();
            for (int j = 0; j < m_No2EffectPrefab.Length; j++) {
                // When quality is below 1 the low array is read at the same index, so
                // m_No2EffectPrefabLow needs at least as many entries as m_No2EffectPrefab.
                GameObject TargetEffect = Instantiate(GlobalValueManager.GetGlobalQuality() < 1 ? m_No2EffectPrefabLow[j] : m_No2EffectPrefab[j]) as GameObject;
                OtherTool.FixTransformParent(m_No2EffectNode.GetChild(i), TargetEffect.transform);
                EffectList.Add(TargetEffect);
            }
            m_EffectList.Add(EffectList);
        }
        // Kept hidden until ShowNo2Effect turns it on.
        m_No2EffectNode.gameObject.SetActive(false);
    }

    public void PlayShootAni() {
        for (int i = 0; i < m_ShootEffectList.Count; i++) {
            m_ShootEffectList[i].PlayEffect();
        }
    }

    public void InitWithCatID(uint CarID, int IsLow,bool IsAI) {
        CarConfigInfo TargetData = DataConfigCar.Singleton().getCarConfigInfo(CarID);
        m_No2ForwardEffectNode = OtherTool.GetChildWithName("No2Effect", this.transform);
        if (m_No2ForwardEffectNode == null) {
            LogManager.Log("CantFind No2Effect!!");
            return;
        }

        // Forward effects are built for the player at any quality, but for AI cars only when IsLow
        // is 2 or more.
        if (!IsAI || IsLow >= 2) {
            for (int i = 0; i < TargetData.No2Effect.Length; i++) {
                // The "_pvp" variant is loaded when IsLow is below 1 or the car is AI; for
                // example, a player car with IsLow 2 loads the plain name.
                GameObject t = Instantiate(ResourcesManager.Singleton().LoadGameEffectObj(TargetData.No2Effect[i] + ((IsLow < 1 || IsAI) ? "_pvp" : string.Empty))) as GameObject;
                Transform TargetTra = t.transform;
                OtherTool.FixTransformParent(m_No2ForwardEffectNode, TargetTra);
                m_ForwardEffectList.Add(TargetTra.gameObject);
            }
        }

        m_No2ForwardEffectNode.gameObject.SetActive(false);

        // Shoot effects are built only for a player car with IsLow above 0; a missing shoot node
        // returns here and so also skips the turbines.
        if (!IsAI && IsLow > 0) {
            Transform ShootNode = OtherTool.GetChildWithName("No2ShootPos", this.transform);
            if (ShootNode == null) {
                return;
            }
            for (int i = 0; i < ShootNode.childCount; i++) {
                var t = Instantiate(m_ShootEffect) as GameObject;
                OtherTool.FixTransformParent(ShootNode.GetChild(i), t.transform);
                m_ShootEffectList.Add(t.GetComponentInChildren<EffectCarNo2ShootEffect>());
            }
        }

        // Turbines are built only for player cars with IsLow of 2 or more.
        if (IsAI || IsLow < 2) {
            return;
        }

        m_No2TurbineEffectNode = OtherTool.GetChildWithName("Wopen", this.transform);
        if (m_No2TurbineEffectNode == null) {
            LogManager.Log("CantFind TurbinePos!!");
            return;
        }
        for (int i = 0; i < m_No2TurbineEffectNode.childCount; i++) {
            EffectTurbine TargetEffect = null;
            // Children whose name contains "0" get the left turbine; all other children get the
            // right one.
            if (m_No2TurbineEffectNode.GetChild(i).name.Contains("0")) {
                TargetEffect = (Instantiate(ResourcesManager.Singleton().LoadGameEffectObj("No2_Turbine_Left")) as GameObject).GetComponent<EffectTurbine>();
            } else {
                TargetEffect = (Instantiate(ResourcesManager.Singleton().LoadGameEffectObj("No2_Turbine_Right")) as GameObject).GetComponent<EffectTurbine>();
            }
            OtherTool.FixTransformParent(m_No2TurbineEffectNode.GetChild(i), TargetEffect.transform);
            mCacheTurbineList.Add(TargetEffect);
        }
        SetIsEnableTurbine(false);
    }

    private void SetIsEnableTurbine(bool IsEnable) {
        for (int i = 0; i < mCacheTurbineList.Count; i++) {
            mCacheTurbineList[i].SetIsEnable(IsEnable);
        }
    }

    /// <summary>
    /// Turns on only the forward effect at Index and hides the rest, so an Index past the list end
    /// hides them all; turbines turn on for Index 2 or higher.
    /// </summary>
    private void SetShowForwardEffect(int Index) {
        if (m_ForwardEffectList.Count == 0) {
            return;
        }
        for (int i = 0; i < m_ForwardEffectList.Count; i++) {
            if (Index == i) {
                m_ForwardEffectList[i].SetActive(true);
            } else {
                m_ForwardEffectList[i].SetActive(false);
            }
        }
        if (mCacheTurbineList.Count == 0 || m_No2TurbineEffectNode == null) {
            return;
        }

        if (Index >= 2) { //涡轮
            SetIsEnableTurbine(true);
        } else {
            SetIsEnableTurbine(false);
        }
    }

    public void ShowNo2Effect(int No2Step) {
        // Steps only rise: with the current step at 2, a call with 1 or 2 does nothing, while a
        // call with 3 applies step 3.
        if (CurrentStep >= No2Step) {
            return;
        }
        CurrentStep = No2Step;

        if (m_No2EffectNode != null && !m_No2EffectNode.gameObject.activeSelf) {
            m_No2EffectNode.gameObject.SetActive(true);
        }

        if (m_No2ForwardEffectNode != null && !m_No2ForwardEffectNode.gameObject.activeSelf) {
            m_No2ForwardEffectNode.gameObject.SetActive(true);
        }

        // Clamped to the prefab count; at step 0 no index matches, so every per-step instance is
        // hidden.
        ApplyNo2EffectStep(Mathf.Clamp(No2Step, 0, m_No2EffectPrefab.Length));
    }

    public void StopNo2Effect() {
        if (m_No2EffectNode != null && m_No2EffectNode.gameObject.activeSelf) {
            m_No2EffectNode.gameObject.SetActive(false);
        }
        if (m_No2ForwardEffectNode != null && m_No2ForwardEffectNode.gameObject.activeSelf) {
            m_No2ForwardEffectNode.gameObject.SetActive(false);
        }

        SetIsEnableTurbine(false);

        // This reset lets the next ShowNo2Effect apply any step again, including a lower one.
        CurrentStep = -1;
    }

    /// <summary>
    /// Step is 1-based, so step 2 activates index 1 on every node. The forward effects and turbines
    /// are updated only when a match is found; if there are no position nodes, or Step is 0, they
    /// keep their previous state.
    /// </summary>
    private void ApplyNo2EffectStep(int Step) {
        for (int i = 0; i < m_EffectList.Count; i++) {
            for (int j = 0; j < m_EffectList[i].Count; j++) {
                if (Step - 1 == j) {
                    m_EffectList[i][j].SetActive(true);
                    SetShowForwardEffect(j);
                } else {
                    m_EffectList[i][j].SetActive(false);
                }
            }
        }
    }



}
