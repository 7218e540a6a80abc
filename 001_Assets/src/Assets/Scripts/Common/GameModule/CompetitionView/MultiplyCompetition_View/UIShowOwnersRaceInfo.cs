/*
 * Fills one race card from a server competition entry and local level data. It sets the name label
 * and loads a race icon named after the level's Unlock_CarsID. If hadCar is false, it greys out
 * the texture and sprite. A null input is logged and returns early, leaving the card's previous
 * content.
 */
using UnityEngine;
using zenvodor.app.scene;

public class UIShowOwnersRaceInfo : Controller
{
    public UILabel nameLabel;
    public UILabel carName;
    public UISprite sprite;
    public UITexture raceTexture;

    void Awake()
    {

    }

    void Start()
    {

    }

    void Update()
    {
    }

    public void ShowRacingInfo(ClientCompetitionEle item, LevelDataInfo info, bool hadCar)
    {
        if (item == null)
        {
            LogManager.Log("当前关卡的服务端数据为空！");
            return;
        }
        if (info == null)
        {
            LogManager.Log("本地的关卡数据为空！");
            return;
        }

        carName.text = info.Name;

        //通过资源类加载图片然后进行大小适配
        Texture texture = ResourcesManager.Singleton().LoadRaceTextureIconInResources(info.Unlock_CarsID.ToString());

        // A missing icon keeps whatever texture was already set.
        if (texture != null)
        {
            raceTexture.mainTexture = texture;
        }

        // When hadCar is true, the gray flags are not reset, so a reused card that was greyed
        // stays grey.
        if (hadCar)
        {

        }
        else
        {
            raceTexture.m_IsGray = true;
            sprite.m_IsGray = true;
        }
    }
}
