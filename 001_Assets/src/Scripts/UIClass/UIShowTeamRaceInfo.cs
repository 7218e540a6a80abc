/*
 * Fills one stage card of the team race: the stage number and scene name, a background texture for
 * the stage map, and the player's score for that stage. The score is read from the player's
 * per-stage integer array at the same index.
 */
using UnityEngine;

public class UIShowTeamRaceInfo : Controller {

    public UILabel nameLabel;
    public UITexture bgTexture;
    public UILabel scoreLabel;
    FleetMyData teamData;

    DataConfigScene sceneConfig;

    void Awake(){
        sceneConfig = DataConfigScene.Singleton();
    }

	
	void Start () {
	    
	}
	
	
	void Update () {
	
	}

    public void ShowCurrentRaceInfo(LevelDataInfo levelData,int index){
        if (levelData == null){
            LogManager.Log("关卡数据为空！");
            return;
        }
        if (teamData == null){
            teamData = FleetMyData.Instance();
        }
        uint[] mType = teamData.GetMyMemberData.branch_integer;
        // An index past the end of the per-stage array leaves the score label as it already was.
        // The name and texture are still set.
        if (index <= mType.Length - 1){
            if (teamData.GetMyMemberData.branch_integer[index] == 0){
                scoreLabel.text = "未参赛";
                scoreLabel.gradientTop = new Color(0.48f, 0.48f, 0.48f);
                scoreLabel.gradientBottom = new Color(0.48f, 0.48f, 0.48f);
            }else if(FleetDataManager.Instance.isSamePeriod){
                scoreLabel.text = "积分 " + teamData.GetMyMemberData.branch_integer[index].ToString();
            }else{
                scoreLabel.text = "未参赛";
                scoreLabel.gradientTop = new Color(0.48f, 0.48f, 0.48f);
                scoreLabel.gradientBottom = new Color(0.48f, 0.48f, 0.48f);
            }
        }
        // The increment turns the zero-based index into the displayed stage number, so index 0
        // shows as stage 1.
        nameLabel.text = "第"+ (index = index+1) + "站 " + sceneConfig.GetTargetSceneName(levelData.MapPrefab);
        Texture texture = ResourcesManager.Singleton().LoadRaceTextureIconInResources(levelData.MapPrefab);
        // A missing texture keeps whatever background the card already had.
        if (texture != null){
            bgTexture.mainTexture = texture;
        }
        
    }
}
