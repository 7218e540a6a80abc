/*
 * Shows a popup for a newly obtained car. ShowUI receives a CarConfigInfo, puts its icon texture
 * and name into the widgets and plays the achievement sound. The OK click is wired in Start and
 * picks the next screen. A car with a CostType entry of 5 leads to the car detail screen.
 * Otherwise the green-hand level gets its end screen, or the popup just hides. Afterwards, a car
 * port with fewer than two cars triggers guide 120.
 */
using UnityEngine;

public class UIGetNewCar : UIBase
{
    public GameObject OKButton;
    public UITexture Icon;
    public UILabel nameLabel;
    private CarConfigInfo carConfig;

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(OKButton.gameObject).onClick = OKButtonOnClick;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OKButtonOnClick(GameObject pSender)
    {
        // carConfig is only set by ShowUI, so this check relies on ShowUI having received a
        // CarConfigInfo first.
        if (IsRewardCar(carConfig))
        {
            SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIGetNewCarInterface");
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIShowCarDetailInterface");
        }
        else
        {
            // In the green-hand level this popup is not hidden here; the end screen is shown on
            // top of it.
            if (GameSceneManager.Singleton().mCurrentLevel.GetType() == typeof(GameSceneGreenHand_0))
            {
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIMainGame_GreenHand_Over");
            }
            else
            {
                SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIGetNewCarInterface");
            }

        }


        DataUserCarPort _UserCarPort = DataUserManager.Singleton().GetUserCarPort();
        // Runs after whichever branch was taken, so the guide follows any of the screens above.
        if (_UserCarPort.GetCarCount() < 2)
        {
            UIGuideManager.Singleton().setCurGuideId(120);
            UIGuideManager.Singleton().showGuide();
        }


    }

    /// <summary>
    /// Counts CostType entries equal to 5 and returns true if there is at least one. For example,
    /// {1, 5} gives 1 and true, while an empty array gives false.
    /// </summary>
    private bool IsRewardCar(CarConfigInfo car)
    {
        int num = 0;

        for (int i = 0; i < car.CostType.Length; i++)
        {
            if (car.CostType[i] == 5)
            {
                num++;
            }
        }

        if (num > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    protected void ShowCar(int index, object vObj)
    {
        LogManager.Log("进入汽车展示！");
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIShowCarDetailInterface");
    }

    public override void ShowUI(object pSender)
    {
        // With `as`, any sender that is not a CarConfigInfo yields null. The widgets then keep
        // their old content, but the sound below still plays.
        carConfig = pSender as CarConfigInfo;
        if (carConfig != null)
        {
            // A null texture leaves the previous icon in place.
            Texture texture = ResourcesManager.Singleton().LoadCarTextureIconInResources(carConfig.Icon.ToString());
            if (texture != null)
            {
                Icon.mainTexture = texture;
                Icon.MakePixelPerfect();
            }
            nameLabel.text = carConfig.Name;

        }

        SoundManager.Singleton().m_SoundEffect.Play(SoundID.Achievement_Gain);
    }
}
