/*
 * Fills one entry of the daily-reward race list with a numbered stage name, the player's score or
 * a greyed "not entered" text, and a background image chosen by the level's map prefab. The scene
 * config is cached in Awake, which has to run before ShowCurrentRaceInfo.
 */
using UnityEngine;
using zenvodor.app.scene;
public class UIShowDailyRewardItemInfo : Controller
{
    public UILabel nameLabel;
    public UITexture bgTexture;
    public UILabel scoreLabel;
    DataConfigScene sceneConfig;
    void Awake()
    {
        sceneConfig = DataConfigScene.Singleton();
    }

    void Start()
    {

    }

    void Update()
    {

    }

    public void ShowCurrentRaceInfo(LevelDataInfo levelData, ClientCompetitionEle ele, uint id)
    {
        if (levelData == null)
        {
            LogManager.Log("关卡数据为空！");
            return;
        }

        // A missing element or a param_2 of zero both count as not entered; setting both gradient
        // colours to the same grey makes the text flat grey.
        if (ele == null || ele.param_2==0)
        {
            scoreLabel.text = "未参赛";
            scoreLabel.gradientTop = new Color(0.48f, 0.48f, 0.48f);
            scoreLabel.gradientBottom = new Color(0.48f, 0.48f, 0.48f);
        }
        else 
        { 
            scoreLabel.text = "积分 "+ele.param_2; 
        }

        // id is zero-based, so the pre-increment shows id 0 as stage 1; the change stays local to
        // this call.
        nameLabel.text = "第"+(++id)+"站 "+sceneConfig.GetTargetSceneName(levelData.MapPrefab);
        Texture temTex = ResourcesManager.Singleton().LoadRaceTextureIconInResources(levelData.MapPrefab);
        if (temTex != null)
        {
            bgTexture.mainTexture = temTex;
        }
    }
}
