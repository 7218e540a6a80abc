using System.Collections.Generic;
using UnityEngine;

// Loads the game's prefabs, icons, materials and sounds by name from Resources. A prefab that is not
// there is a blank placeholder (the callers instantiate it and look into it); an icon, material or
// sound that is not there is null, which the callers check.
public class ResourcesManager
{
    private static ResourcesManager m_Interface;

    private Dictionary<string, GameObject> m_ObjList = new Dictionary<string, GameObject>();

    public static ResourcesManager Singleton()
    {
        if (m_Interface == null)
            m_Interface = new ResourcesManager();
        return m_Interface;
    }

    // vInResources: the asset ships inside the package rather than as a download; both are read from Resources here.
    public GameObject LoadGameCarObj(string vName, bool vInResources = false)
    {
        return LoadObj("Car/" + vName);
    }

    public GameObject LoadGameEffectObj(string vName)
    {
        return LoadObj("Effect/" + vName);
    }

    public GameObject LoadGameSceneObj(string vName, bool vInResources = false)
    {
        return LoadObj("Scene/" + vName);
    }

    private GameObject LoadObj(string vPath)
    {
        GameObject tObj;
        if (m_ObjList.TryGetValue(vPath, out tObj) && tObj != null)
            return tObj;
        tObj = Resources.Load<GameObject>(vPath);
        if (tObj == null)
            tObj = GameObject.CreatePlaceholder(vPath.Substring(vPath.LastIndexOf('/') + 1), true);
        m_ObjList[vPath] = tObj;
        return tObj;
    }

    public AudioClip LoadAudioObj(string vName)
    {
        return Resources.Load<AudioClip>("Sound/" + vName);
    }

    public Material LoadCarMaterial(string vName)
    {
        return Resources.Load<Material>("Car/Material/" + vName);
    }

    public Texture LoadIconItemTexture(string vName, bool vInResources = false)
    {
        return LoadTexture("Icon/Item/" + vName);
    }

    public Texture LoadIconAttrTexture(string vName, bool vInResources = false)
    {
        return LoadTexture("Icon/Attr/" + vName);
    }

    public Texture LoadIconCarTexture(string vName, bool vInResources = false)
    {
        return LoadTexture("Icon/Car/" + vName);
    }

    public Texture LoadIconGirlTexture(string vName, bool vInResources = false)
    {
        return LoadTexture("Icon/Girl/" + vName);
    }

    public Texture LoadIconAchievementTexture(string vName, bool vInResources = false)
    {
        return LoadTexture("Icon/Achievement/" + vName);
    }

    public Texture LoadIconTitleTexture(string vName, bool vInResources = false)
    {
        return LoadTexture("Icon/Title/" + vName);
    }

    public Texture LoadIconMainUnitTex(string vName)
    {
        return LoadTexture("Icon/MainUnit/" + vName);
    }

    public Texture LoadShopIconTexture(string vName)
    {
        return LoadTexture("Icon/Shop/" + vName);
    }

    public Texture LoadCarTextureIconInResources(string vName)
    {
        return LoadTexture("Texture/Car/" + vName);
    }

    public Texture LoadRaceTextureIconInResources(string vName)
    {
        return LoadTexture("Texture/Race/" + vName);
    }

    public Texture LoadRaceBGTextureIconInResources(string vName)
    {
        return LoadTexture("Texture/RaceBG/" + vName);
    }

    // the start screen's background prefab of a rule (UIClassicRacingStartControl instantiates it under its background)
    public GameObject LoadRaceStartBGTextureIconInResources(string vName)
    {
        return LoadObj("Texture/RaceStartBG/" + vName);
    }

    public Texture LoadMapBGTextureInResources(string vName)
    {
        return LoadTexture("Texture/MapBG/" + vName);
    }

    public Texture LoadTagTextureInResources(string vName)
    {
        return LoadTexture("Texture/Tag/" + vName);
    }

    private Texture LoadTexture(string vPath)
    {
        return Resources.Load<Texture>(vPath);
    }
}
