/*
 * Applies a car's paint. Awake gives the body and wheel materials per-instance copies.
 * InitWithConfig reads the paint config for a car id and gathers "Tattoo_" child renderers. It
 * takes color info from the passed data or from the default table, records the original colors,
 * and applies every slot through ResumeOriginTattoo. SetTattooWithPos maps slot 1 to the body
 * color, slot 2 to the wheel color, and slots 3 and up to tattoo renderer Pos − 3.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectCarPlant : Controller {
    private Renderer mMainMesh;
    private List <Renderer> mTattooMesh = new List<Renderer>();
    public Renderer[] mWheelRender;

    public Material mWheelMat;

    private CarPaintConfigInfo mCarBodyInfo;
    private CarPaintConfigInfo mCarWheelInfo;
    private List<CarPaintConfigInfo> mCarTattooInfo = new List<CarPaintConfigInfo>();

    DataConfigCarPaintColor mColorConfig;
    dataConfigCarPaintGraph mGraphConfig;

    private zenvodor.protocol.ss2c.SRaceCarColorInfo mUnitInfo;

    private Color OriginCarColor;
    private Color OriginWheelColor;

	// Use this for initialization
	void Awake () {
        for (int i = 0; i < transform.childCount; i++) {
            // The first child whose name contains "Mesh" becomes the body. If none matches,
            // mMainMesh stays null.
            if (transform.GetChild(i).name.Contains("Mesh")) {
                mMainMesh = transform.GetChild(i).renderer;
                Material[] materials = mMainMesh.sharedMaterials;
                // Only material slot 0 is copied, so repainting this car leaves other cars that
                // share the asset unchanged.
                materials[0] = new Material(mMainMesh.sharedMaterials[0]);
                mMainMesh.sharedMaterials = materials;
                break;
            }
        }

        // Without a wheel material, Awake stops here and InitWithConfig also returns early, so no
        // tattoo or color is applied.
        if (mWheelMat == null) {
            return;
        }
        mWheelMat = new Material(mWheelMat);
        // All wheel renderers share this one copy, so a single SetWheelColor call recolors every
        // wheel.
        for(int i = 0;i< mWheelRender.Length;i++){
            Material[] materials = mWheelRender[i].sharedMaterials;
            materials[0] = mWheelMat;

            mWheelRender[i].sharedMaterials = materials;
        }
    }

    public void InitWithConfig(uint CarID, DataCarInfo UnitInfo,bool IsDefaultColor) {
        mCarBodyInfo = DataConfigCarPaint.Singleton().getInfoByCarIdAndPathType(CarID, 1);
        mCarWheelInfo = DataConfigCarPaint.Singleton().getInfoByCarIdAndPathType(CarID, 2);

        mColorConfig = DataConfigCarPaintColor.Singleton();
        mGraphConfig = dataConfigCarPaintGraph.Singleton();

        
        for (uint i = 1; i <= mTattooMesh.Count; i++) {
            mCarTattooInfo.Add(DataConfigCarPaint.Singleton().getInfoByCarIdAndPathType(CarID, 2 + i));
        }

        if (mWheelMat == null) {
            return;
        }

        // Path types 1 to 20 are scanned. The scan stops at the first missing config entry or
        // missing "Tattoo_" child, and entries with a negative Path_Type2 are skipped. Each
        // renderer found gets its own material, starts hidden, and is added in scan order, which
        // is the index SetTattooWithID uses.
        for (uint i = 0; i < 20; i++) {
            if (DataConfigCarPaint.Singleton().getInfoByCarIdAndPathType(CarID, i + 1) == null)
                break;
            if (DataConfigCarPaint.Singleton().getInfoByCarIdAndPathType(CarID, i + 1).Path_Type2 < 0) {
                continue;
            }
            Transform target = transform.FindChild("Tattoo_" + DataConfigCarPaint.Singleton().getInfoByCarIdAndPathType(CarID, i + 1).Path_Type2);
            if (target == null) {
                break;
            }
            target.renderer.sharedMaterial = new Material(target.renderer.sharedMaterial);
            target.renderer.enabled = false;
            mTattooMesh.Add(target.renderer);
        }

        // With no UnitInfo, default colors are used only when IsDefaultColor is true; otherwise
        // nothing is painted.
        if (UnitInfo == null) {
            if (IsDefaultColor) {
                mUnitInfo = DataConfigCarPaintDefault.Singleton().GetDefaultColorInfoWithID(CarID);
            } else {
                return;
            }
        } else {
            mUnitInfo = UnitInfo.m_ColorInfo;
        }

        if (mUnitInfo == null) {
            return;
        }

        // The originals are read after Awake's copies and before any paint, so a color index of 0
        // later restores them.
        OriginCarColor = mMainMesh.sharedMaterials[0].GetColor("_Color");
        OriginWheelColor = mWheelMat.GetColor("_Color");

        ResumeOriginTattoo();
    }

    public void ResumeOriginTattoo() {
        if (mUnitInfo == null) {
            return;
        }
        // Slots 1 and 2 take only colors from body_rim. Slots 3–6 pass color_2 as the color and
        // color_1 as the tattoo id, reaching tattoo renderers 0–3.
        SetTattooWithPos(1, mUnitInfo.body_rim.color_1, 0);
        SetTattooWithPos(2, mUnitInfo.body_rim.color_2, 0);

        SetTattooWithPos(3, mUnitInfo.both_sides.color_2, mUnitInfo.both_sides.color_1);
        SetTattooWithPos(4, mUnitInfo.front_cover.color_2, mUnitInfo.front_cover.color_1);
        SetTattooWithPos(5, mUnitInfo.top.color_2, mUnitInfo.top.color_1);
        SetTattooWithPos(6, mUnitInfo.back_cover.color_2, mUnitInfo.back_cover.color_1);
    }

    public void SetTattooWithPos(int Pos, uint ColorIndex, uint TattooIndex) {
        if (Pos == 1) {
            if (ColorIndex != 0) {
                SetCarColor(mColorConfig.getConfigInfo(ColorIndex).color.ToColor());
            } else {
                SetCarColor(OriginCarColor);
            }
        } else if (Pos == 2) {
            if (ColorIndex != 0) {
                SetWheelColor(mColorConfig.getConfigInfo(ColorIndex).color.ToColor());
            } else {
                SetWheelColor(OriginWheelColor);
            }
        } else {
            // For example, Pos 4 targets mTattooMesh[1]. A color index of 0 gives white.
            SetTattooWithID(Pos - 3, TattooIndex, ColorIndex == 0 ? Color.white :mColorConfig.getConfigInfo(ColorIndex).color.ToColor());
        }
    }

    public void SetHideTattoo() {
        for (int i = 0; i < mTattooMesh.Count; i++) {
            // The tattoo objects are destroyed and the list is emptied, so later SetTattooWithID
            // calls fail the range check and return.
            DestroyImmediate(mTattooMesh[i].gameObject);
        }
        mTattooMesh.Clear();
    }

    public void SetCarColor(Color CarColor) {
        mMainMesh.sharedMaterials[0].SetColor("_Color", CarColor);
    }

    public void SetWheelColor(Color CarColor) {
        mWheelMat.SetColor("_Color", CarColor);
    }

    public void SetTattooWithID(int PosID, uint ItemID, Color ItemColor) {
        if (PosID >= mTattooMesh.Count || PosID < 0) {
            return;
        }
            
        
        SetTattooWithID(PosID, ItemID);
        mTattooMesh[PosID].renderer.material.SetColor("_Color", ItemColor);
    }

    public void SetTattooWithID(int PosID, uint ItemID) {
        if (PosID >= mTattooMesh.Count || PosID < 0) {
            return;
        }

        // An ItemID of 0 clears the texture and hides the renderer. A nonzero ItemID shows it and
        // loads the texture named by the graph config's Graph_Source_ID.
        if (ItemID == 0 && mTattooMesh[PosID].enabled == true ) {
            mTattooMesh[PosID].renderer.material.mainTexture = null;
            mTattooMesh[PosID].enabled = false;
        } else if (ItemID != 0 && mTattooMesh[PosID].enabled == false) {
            mTattooMesh[PosID].enabled = true;
        }

        if (ItemID != 0) {
            mTattooMesh[PosID].renderer.material.mainTexture = ResourcesManager.Singleton().LoadIconItemTexture(mGraphConfig.getConfigInfo(ItemID).Graph_Source_ID.ToString(),true);
        }
    }
}
