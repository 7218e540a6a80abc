/*
 * A runtime debug panel exposes tuning values of the player car, the camera rig and the main game
 * UI as on-screen sliders, and keeps them across sessions in PlayerPrefs. Start launches a
 * coroutine that waits five seconds and then looks up the scene objects. It restores stored values
 * through the Load methods and scales the row spacing to the screen height. OnGUI draws nothing
 * until the car reference exists. After that it always shows buttons to pause, wipe preferences
 * and force a result, and draws the slider page only while the panel is active. Each OnShow method
 * feeds a field into a slider, writes the slider's value back and saves it under a string key, and
 * a Load method reads the same key at startup, so the key strings in both places must match
 * exactly.
 */
using UnityEngine;
using System.Collections;

public class GUI_Debug_CarPhysical : Controller
{
    /// <summary>
    /// Flipped by the Active button. While true, game time is frozen and the slider page is drawn.
    /// </summary>
    private bool toolActive;

    /// <summary>
    /// Selected toolbar page. The toolbar has a single entry, so only 0 is ever returned.
    /// </summary>
    private int toolbarInt;
    /// <summary>
    /// Scene references stay null until WaitStart runs after its five-second delay. Only mCar is
    /// checked before use, and it is assigned in the same step as the others, so by the next OnGUI
    /// all of them are set or the coroutine has thrown.
    /// </summary>
    private GameCarPlayer mCar;
    private GameCameraMainGame mCamera;
    private Transform mCameraPos;
    private GameCameraFix mCameraFix;
    private UIMainGame_B mMainUI;
    private Transform InitPos;
    /// <summary>
    /// Slider width in pixels, set to 70% of the screen width in WaitStart.
    /// </summary>
    private float EndPosX;
    /// <summary>
    /// Left edge of every slider and label, and the y of the first slider row. These two are not
    /// scaled with the screen.
    /// </summary>
    private float StartPosX = 125f;
    private float StartPosY = 132f;
    /// <summary>
    /// Vertical step between rows. It is multiplied once in WaitStart by Screen.height/580, so on a
    /// 1160-pixel-high screen it becomes 160.
    /// </summary>
    private float mSpace = 80f;
    /// <summary>
    /// Distance a row's label sits above its slider. It is scaled like mSpace, for example 42
    /// becomes 84 at 1160 pixels high.
    /// </summary>
    private float mLabelSpace = 42f;
    /// <summary>
    /// Slider height, scaled like mSpace, for example 60 becomes 120 at 1160 pixels high.
    /// </summary>
    private float mBarSpace = 60f;


    void Start()
    {
        // Starts the coroutine so that the lookups and config loading happen after the scene has
        // had time to set itself up.
        StartCoroutine(WaitStart());
    }

    private IEnumerator WaitStart()
    {
        // WaitForSeconds counts scaled time. The pause button cannot be pressed before mCar is
        // set, so timeScale is still 1 here.
        yield return new WaitForSeconds(5);
        // FindObjectOfType returns one active instance or null. GameObject.Find returns null for a
        // missing name, and the chained GetComponent or transform access then throws, which ends
        // the coroutine before any config is loaded.
        mCar = FindObjectOfType<GameCarPlayer>();
        mCamera = GameObject.Find("MainCamera").GetComponent<GameCameraMainGame>();
        mCameraFix = GameObject.Find("PosRotate").GetComponent<GameCameraFix>();
        mMainUI = FindObjectOfType(typeof (UIMainGame_B)) as UIMainGame_B;
        mCameraPos = GameObject.Find("MainCameraRotate").transform;
        InitPos = GameObject.Find("StartPos_0").transform;
        // Logs each reference so that a failed lookup shows up as an empty or null entry.
        LogManager.Log("Init Debug Physical: MainCharacter:" + mCar + " MainCamera:" + mCamera + " PosRotate:" + mCameraFix + " UIMainGame:" + mMainUI + " CameraPos:" + mCameraPos);
        // The loads must follow the lookups because they write straight into these objects. Each
        // one passes the current field as the default, so on a first run or after Delete the
        // scene's own values are kept.
        LoadControlConfig();
        LoadSpeedConfig();
        LoadCameraConfig();
        LoadDriftConfig();
        LoadColliderConfig1();
        LoadBreakAdd();
        LoadHP();

        // Layout values are scaled here exactly once, because the coroutine runs only once per
        // component.
        EndPosX = Screen.width*0.7f;
        mLabelSpace*=Screen.height/580f;
        mBarSpace*=Screen.height/580f;
        mSpace*=Screen.height/580f;
    }

    void OnGUI()
    {
        // OnGUI can run before WaitStart finishes, so this guard hides the whole panel until the
        // car has been found.
        if(mCar == null)
        {
            return;
        }
        if (GUI.Button(new Rect(Screen.width - 120, 0, 120, 120), "Active"))
        {
            // A timeScale of 0 freezes physics and scaled time while values are tuned, and
            // pressing again restores normal speed of 1.
            toolActive = !toolActive;
            Time.timeScale = toolActive ? 0 : 1;
        }
        if(GUI.Button(new Rect(Screen.width - 120, 125, 120, 120), "Delete"))
        {
            // Removes every PlayerPrefs key, not only the ones written here. Values already in
            // memory are unchanged until the Load methods run again on the next component start.
            PlayerPrefs.DeleteAll();
        }
        if(GUI.Button(new Rect(Screen.width - 120, 250, 120, 120), "Result"))
        {
            // The direct cast throws if the current level is some other scene type. A null level
            // passes the cast and is skipped by the check below.
            GameSceneMainGame scene= (GameSceneMainGame)GameSceneManager.Singleton().mCurrentLevel;
            if(scene!=null)
            {
                var resultObj = GameObject.Find("Main").GetComponent<MainGameResult>();
                // Hands the player car to the result component found on the object named "Main",
                // then calls SetGameOver(false) on every car in the scene's list.
                resultObj.GetResult(mCar);
                for(int i = 0;i<scene.m_GameCarList.Count;i++ )
                {
                    scene.m_GameCarList[i].SetGameOver(false);
                }
            }
        }

        GUIStyle test = new GUIStyle();
        test.alignment = TextAnchor.MiddleRight;
        test.fontSize = 30;
        // The buttons above are drawn every time, and everything below is drawn only while the
        // panel is active.
        if(!toolActive)return;
        // Sets the shared GUI skin, so the sizes also affect any other IMGUI drawing that uses
        // GUI.skin afterwards.
        GUI.skin.button.fontSize = 25;
        toolbarInt = GUI.Toolbar(new Rect(125, 5, 660, 80), toolbarInt, new[] { "操控1"});
        // Label font is 18 scaled by height/550, clamped to between 1x and 2x. A 1100-pixel-high
        // screen gives 36, and a 400-pixel-high screen stays at 18.
        GUI.skin.label.fontSize = (int)(18 * Mathf.Clamp((Screen.height/550f), 1, 2));
        switch (toolbarInt)
        {
            case 0:
                OnShowControl1();
                break;
            }
    }

    private void ShowFPS()
    {
    }

    /// <summary>
    /// Three network-send timing values on the car use the same row layout as the other pages, and
    /// each is saved under its own key.
    /// </summary>
    private void OnShowNet()
    {
        var index = 0;
        mCar.mSendTime = GUI.HorizontalSlider(new Rect(StartPosX, StartPosY + mSpace * index, EndPosX, mBarSpace), mCar.mSendTime, 0f, 1.3f);
        GUI.Label(new Rect(StartPosX, StartPosY - mLabelSpace + mSpace * index, Screen.width * 0.9f, 55f), "(0->> " + mCar.mSendTime + " <<-1.3)发包检测速度");
        index++;
        PlayerPrefs.SetFloat("mSendTime", mCar.mSendTime);

        mCar.SendWheelAngle = GUI.HorizontalSlider(new Rect(StartPosX, StartPosY + mSpace * index, EndPosX, mBarSpace), mCar.SendWheelAngle, 0f, 1.5f);
        GUI.Label(new Rect(StartPosX, StartPosY - mLabelSpace + mSpace * index, Screen.width * 0.9f, 55f), "(0->> " + mCar.SendWheelAngle + " <<-1.5)发包角度变化值范围");
        index++;
        PlayerPrefs.SetFloat("SendWheelAngle", mCar.SendWheelAngle);

        mCar.mSendSpaceTime = GUI.HorizontalSlider(new Rect(StartPosX, StartPosY + mSpace * index, EndPosX, mBarSpace), mCar.mSendSpaceTime, 0f, 20f);
        GUI.Label(new Rect(StartPosX, StartPosY - mLabelSpace + mSpace * index, Screen.width * 0.9f, 55f), "(0->> " + mCar.mSendSpaceTime + " <<-20)发包间隔时间");
        index++;
        PlayerPrefs.SetFloat("mSendSpaceTime", mCar.mSendSpaceTime);
    }

    /// <summary>
    /// Row index n places its slider at StartPosY + mSpace*n and its label mLabelSpace higher. At
    /// scale 1, row 2 has its slider at y 292 and its label at 250. SetFloat runs on every OnGUI
    /// event, so the stored value always tracks the slider; Unity keeps it in memory and writes it
    /// to disk when it saves preferences, for example on quit.
    /// </summary>
    private void OnShowControl1()
    {
        var index = 0;
        mCar.mWheelAngleFactor = GUI.HorizontalSlider(new Rect(StartPosX, StartPosY + mSpace * index, EndPosX, mBarSpace), mCar.mWheelAngleFactor, 0f, 90f);
        GUI.Label(new Rect(StartPosX, StartPosY - mLabelSpace + mSpace * index, Screen.width * 0.9f, 55f), "(0->> " + mCar.mWheelAngleFactor + " <<-90)速度转换最大旋转角度因子");
        index++;
        PlayerPrefs.SetFloat("mWheelAngleFactor", mCar.mWheelAngleFactor);

        // This value lives on the main UI object rather than the car, and its slider starts at
        // 0.4, not 0.
        mMainUI.GravityAccFactor = GUI.HorizontalSlider(new Rect(StartPosX, StartPosY + mSpace * index, EndPosX, mBarSpace), mMainUI.GravityAccFactor, 0.4f, 3f);
        GUI.Label(new Rect(StartPosX, StartPosY - mLabelSpace + mSpace * index, Screen.width * 0.9f, 55f), "(0.4->> " + mMainUI.GravityAccFactor + " <<-3)方向盘灵敏度数值越大越灵敏）");
        index++;
        PlayerPrefs.SetFloat("GravityAccFactor", mMainUI.GravityAccFactor);

        // The drift page edits the same field under the same key, so both pages always show one
        // shared value.
        mCar.mDriftSteerSensitiveFactor = GUI.HorizontalSlider(new Rect(StartPosX, StartPosY + mSpace * index, EndPosX, mBarSpace), mCar.mDriftSteerSensitiveFactor, 0f, 2.5f);
        GUI.Label(new Rect(StartPosX, StartPosY - mLabelSpace + mSpace * index, Screen.width * 0.9f, 55f), "(1->> " + mCar.mDriftSteerSensitiveFactor + " <<-2.5)方向盘灵敏度系数");
        index++;
        PlayerPrefs.SetFloat("mDriftSteerSensitiveFactor", mCar.mDriftSteerSensitiveFactor);

        mMainUI.mSteerControl = GUI.HorizontalSlider(new Rect(StartPosX, StartPosY + mSpace * index, EndPosX, mBarSpace), mMainUI.mSteerControl, 0f, 40f);
        GUI.Label(new Rect(StartPosX, StartPosY - mLabelSpace + mSpace * index, Screen.width * 0.9f, 55f), "(0->> " + mMainUI.mSteerControl + " <<-40)方向盘操作灵敏度（方向盘从下方拖拉至上方时对轮胎产生的角度变化）");
        index++;
        PlayerPrefs.SetFloat("mSteerControl", mMainUI.mSteerControl);

        mCar.mRotateSpeedFactor = GUI.HorizontalSlider(new Rect(StartPosX, StartPosY + mSpace * index, EndPosX, mBarSpace), mCar.mRotateSpeedFactor, 0f, 20f);
        GUI.Label(new Rect(StartPosX, StartPosY - mLabelSpace + mSpace * index, Screen.width * 0.9f, 55f), "(0->> " + mCar.mRotateSpeedFactor + " <<-20)转动角度速度(每帧转动角度添加线性过度，值越大，发生转动时转动速度越快)");
        index++;
        PlayerPrefs.SetFloat("mRotateSpeedFactor", mCar.mRotateSpeedFactor);
    }
       
    /// <summary>
    /// Four wheel-angle and lean values on the car use the standard row layout, and each is saved
    /// under its field name.
    /// </summary>
    private void OnShowControl2()
    {
        var index = 0;
        mCar.mMaxWheelAngle = GUI.HorizontalSlider(new Rect(StartPosX, StartPosY + mSpace * index, EndPosX, mBarSpace), mCar.mMaxWheelAngle, 20f, 50f);
        GUI.Label(new Rect(StartPosX, StartPosY - mLabelSpace + mSpace * index, Screen.width * 0.9f, 55f), "(20->> " + mCar.mMaxWheelAngle + " <<-50)最大轮胎角度(轮胎可旋转角不会大于最大角度，此角度会根据速度变大而变小)");
        index++;
        PlayerPrefs.SetFloat("mMaxWheelAngle", mCar.mMaxWheelAngle);

        mCar.mMinWheelAngle = GUI.HorizontalSlider(new Rect(StartPosX, StartPosY + mSpace*index, EndPosX, mBarSpace), mCar.mMinWheelAngle, 0f, 20f);
        GUI.Label(new Rect(StartPosX, StartPosY - mLabelSpace + mSpace*index, Screen.width*0.9f, 55f), "(0->> " + mCar.mMinWheelAngle + " <<-20)最小轮胎角度(轮胎可旋转角不会小于最小角度，此角度会根据速度变大而变小)");
        index++;
        PlayerPrefs.SetFloat("mMinWheelAngle", mCar.mMinWheelAngle);

        mCar.mNormalRotateDecayFactor = GUI.HorizontalSlider(new Rect(StartPosX, StartPosY + mSpace*index, EndPosX, mBarSpace), mCar.mNormalRotateDecayFactor, 0f, 15f);
        GUI.Label(new Rect(StartPosX, StartPosY - mLabelSpace + mSpace*index, Screen.width*0.9f, 55f), "(0->> " + mCar.mNormalRotateDecayFactor + " <<-20)普通转向时转角耗损系数(耗损 = 速度/(耗损系数*100))");
        index++;
        PlayerPrefs.SetFloat("mNormalRotateDecayFactor", mCar.mNormalRotateDecayFactor);

        mCar.mCarLeanAngleFactor = GUI.HorizontalSlider(new Rect(StartPosX, StartPosY + mSpace*index, EndPosX, mBarSpace), mCar.mCarLeanAngleFactor, 0f, 120f);
        GUI.Label(new Rect(StartPosX, StartPosY - mLabelSpace + mSpace*index, Screen.width*0.9f, 55f), "(0%->> " + mCar.mCarLeanAngleFactor + " <<-120%)转向时车身偏移量修正系数，系数越大倾角越大");
        index++;
        PlayerPrefs.SetFloat("mCarLeanAngleFactor", mCar.mCarLeanAngleFactor);
    }
        

    /// <summary>
    /// Reads back the five values saved by the control page. Passing the current value as the
    /// default leaves a field untouched when its key is absent.
    /// </summary>
    private void LoadControlConfig()
    {
        mCar.mWheelAngleFactor = PlayerPrefs.GetFloat("mWheelAngleFactor", mCar.mWheelAngleFactor);
        mMainUI.mSteerControl = PlayerPrefs.GetFloat("mSteerControl", mMainUI.mSteerControl);
        mMainUI.GravityAccFactor = PlayerPrefs.GetFloat("GravityAccFactor", mMainUI.GravityAccFactor);
        mCar.mDriftSteerSensitiveFactor = PlayerPrefs.GetFloat("mDriftSteerSensitiveFactor", mCar.mDriftSteerSensitiveFactor);
        mCar.mRotateSpeedFactor = PlayerPrefs.GetFloat("mRotateSpeedFactor", mCar.mRotateSpeedFactor);
    }
        
    /// <summary>
    /// Only mSpaceSpeed is saved here. The two acceleration values on mParameter are changed in
    /// memory only, so they last as long as that parameter object.
    /// </summary>
    private void OnShowSpeed()
    {
        var index = 0;
        mCar.mSpaceSpeed = GUI.HorizontalSlider(new Rect(StartPosX, StartPosY + mSpace * index, EndPosX, mBarSpace), mCar.mSpaceSpeed, 0.85f, 1f);
        GUI.Label(new Rect(StartPosX, StartPosY - mLabelSpace + mSpace * index, Screen.width * 0.9f, 55f), "(0->> " + mCar.mSpaceSpeed + " <<-1)车递减速度(每帧刹车递减速度)");
        index++;
        PlayerPrefs.SetFloat("mSpaceSpeed", mCar.mSpaceSpeed);

        mCar.mParameter.mAcceleration = GUI.HorizontalSlider(new Rect(StartPosX, StartPosY + mSpace * index, EndPosX, mBarSpace), mCar.mParameter.mAcceleration, 0f, 80f);
        GUI.Label(new Rect(StartPosX, StartPosY - mLabelSpace + mSpace * index, Screen.width * 0.9f, 55f), "(0->> " + mCar.mParameter.mAcceleration + " <<-80)初始加速度");
        index++;

        mCar.mParameter.mAccelerationFactor = GUI.HorizontalSlider(new Rect(StartPosX, StartPosY + mSpace * index, EndPosX, mBarSpace), mCar.mParameter.mAccelerationFactor, 0f, 20f);
        GUI.Label(new Rect(StartPosX, StartPosY - mLabelSpace + mSpace * index, Screen.width * 0.9f, 55f), "(0->> " + mCar.mParameter.mAccelerationFactor + " <<-20)加速度变换因子（速度越大加速度越小）");
        index++;
    }
        

    /// <summary>
    /// Restores the one value the speed page saves.
    /// </summary>
    private void LoadSpeedConfig()
    {
        mCar.mSpaceSpeed = PlayerPrefs.GetFloat("mSpaceSpeed", mCar.mSpaceSpeed);
    }


    /// <summary>
    /// Vector3 is a struct, so the position is copied, edited and assigned back as a whole.
    /// Assigning to mCameraPos.localPosition.y directly would not compile.
    /// </summary>
    private void OnShowCamera()
    {
        var index = 0;
        Vector3 tmp = mCameraPos.localPosition;
        tmp.y = GUI.HorizontalSlider(new Rect(StartPosX, StartPosY + mSpace * index, EndPosX, mBarSpace), tmp.y, 0f, 4f);
        GUI.Label(new Rect(StartPosX, StartPosY - mLabelSpace + mSpace * index, Screen.width * 0.9f, 55f), "(0->> " + tmp.y + " <<-4)摄像机跟随位置--高");
        index++;
        PlayerPrefs.SetFloat("CameraPos_y", tmp.y);
        tmp.z = GUI.HorizontalSlider(new Rect(StartPosX, StartPosY + mSpace * index, EndPosX, mBarSpace), tmp.z, 0f, 4f);
        GUI.Label(new Rect(StartPosX, StartPosY - mLabelSpace + mSpace * index, Screen.width * 0.9f, 55f), "(0->> " + tmp.z + " <<-4)摄像机跟随位置--远");
        index++;
        PlayerPrefs.SetFloat("CameraPos_z", tmp.z);
        mCameraPos.localPosition = tmp;

        // localEulerAngles reports angles in the 0 to 360 range, so a stored tilt of -5 would read
        // back as 355, outside this slider's 0 to 25 range.
        Vector3 tmpRotate = mCameraPos.localEulerAngles;
        tmpRotate.x = GUI.HorizontalSlider(new Rect(StartPosX, StartPosY + mSpace * index, EndPosX, mBarSpace), tmpRotate.x, 0f, 25f);
        GUI.Label(new Rect(StartPosX, StartPosY - mLabelSpace + mSpace * index, Screen.width * 0.9f, 55f), "(0->> " + tmpRotate.x + " <<-25)摄像机仰角");
        index++;
        PlayerPrefs.SetFloat("CameraRotate_x", tmpRotate.x);
        mCameraPos.localEulerAngles = tmpRotate;

        // Camera.main is the first enabled camera tagged MainCamera, which can be a different
        // object from mCamera.
        Camera.main.fieldOfView = GUI.HorizontalSlider(new Rect(StartPosX, StartPosY + mSpace * index, EndPosX, mBarSpace), Camera.main.fieldOfView, 50f, 70f);
        GUI.Label(new Rect(StartPosX, StartPosY - mLabelSpace + mSpace * index, Screen.width * 0.9f, 55f), "(50->> " + Camera.main.fieldOfView + " <<-70)摄像机广角大小");
        index++;
        PlayerPrefs.SetFloat("fieldOfView", Camera.main.fieldOfView);
        mCameraPos.localEulerAngles = tmpRotate;

        // The near and far follow distances, plus one far distance for each of the three levels
        // suffixed A, B and C, are each saved under the field's name.
        mCamera.mDistanceToCar = GUI.HorizontalSlider(new Rect(StartPosX, StartPosY + mSpace * index, EndPosX, mBarSpace), mCamera.mDistanceToCar, 0f, 20f);
        GUI.Label(new Rect(StartPosX, StartPosY - mLabelSpace + mSpace * index, Screen.width * 0.9f, 55f), "(0->> " + mCamera.mDistanceToCar + " <<-20)摄像机距离赛车跟随点最小距离(用于速度较小时，限制摄像机和赛车距离)");
        index++;
        PlayerPrefs.SetFloat("mDistanceToCar", mCamera.mDistanceToCar);

        mCamera.mDistanceToCarFar = GUI.HorizontalSlider(new Rect(StartPosX, StartPosY + mSpace*index, EndPosX, mBarSpace), mCamera.mDistanceToCarFar, 0f, 30f);
        GUI.Label(new Rect(StartPosX, StartPosY - mLabelSpace + mSpace * index, Screen.width * 0.9f, 55f), "(0->> " + mCamera.mDistanceToCarFar + " <<-30)摄像机距离赛车跟随点最大距离(用于速度较大时，限制摄像机和赛车距离))");
        index++;
        PlayerPrefs.SetFloat("mDistanceToCarFar", mCamera.mDistanceToCarFar);

        mCamera.mNo2DistanceToCarFar_A = GUI.HorizontalSlider(new Rect(StartPosX, StartPosY + mSpace*index, EndPosX, mBarSpace), mCamera.mNo2DistanceToCarFar_A, 0f, 30f);
        GUI.Label(new Rect(StartPosX, StartPosY - mLabelSpace + mSpace * index, Screen.width * 0.9f, 55f), "(0->> " + mCamera.mNo2DistanceToCarFar_A + " <<-30)一阶氮气时摄像机距离赛车跟随点最大距离(用于速度较大时，限制摄像机和赛车距离))");
        index++;
        PlayerPrefs.SetFloat("mNo2DistanceToCarFar_A", mCamera.mNo2DistanceToCarFar_A);

        mCamera.mNo2DistanceToCarFar_B = GUI.HorizontalSlider(new Rect(StartPosX, StartPosY + mSpace*index, EndPosX, mBarSpace), mCamera.mNo2DistanceToCarFar_B, 0f, 30f);
        GUI.Label(new Rect(StartPosX, StartPosY - mLabelSpace + mSpace * index, Screen.width * 0.9f, 55f), "(0->> " + mCamera.mNo2DistanceToCarFar_B + " <<-30)二阶氮气时摄像机距离赛车跟随点最大距离(用于速度较大时，限制摄像机和赛车距离))");
        index++;
        PlayerPrefs.SetFloat("mNo2DistanceToCarFar_B", mCamera.mNo2DistanceToCarFar_B);

        mCamera.mNo2DistanceToCarFar_C = GUI.HorizontalSlider(new Rect(StartPosX, StartPosY + mSpace * index, EndPosX, mBarSpace), mCamera.mNo2DistanceToCarFar_C, 0f, 30f);
        GUI.Label(new Rect(StartPosX, StartPosY - mLabelSpace + mSpace * index, Screen.width * 0.9f, 55f), "(0->> " + mCamera.mNo2DistanceToCarFar_C + " <<-30)三阶氮气时摄像机距离赛车跟随点最大距离(用于速度较大时，限制摄像机和赛车距离))");
        index++;
        PlayerPrefs.SetFloat("mNo2DistanceToCarFar_C", mCamera.mNo2DistanceToCarFar_C);
    }

    /// <summary>
    /// Mirrors OnShowCamera's keys and uses the same copy, edit and assign pattern for position and
    /// rotation. It needs mCameraPos, mCamera and a main camera to exist.
    /// </summary>
    private void LoadCameraConfig()
    {
        Vector3 tmp = mCameraPos.localPosition;
        tmp.y = PlayerPrefs.GetFloat("CameraPos_y", tmp.y);
        tmp.z = PlayerPrefs.GetFloat("CameraPos_z", tmp.z);
        mCameraPos.localPosition = tmp;

        Vector3 tmpRotate = mCameraPos.localEulerAngles;
        tmpRotate.x = PlayerPrefs.GetFloat("CameraRotate_x", tmpRotate.x);
        mCameraPos.localEulerAngles = tmpRotate;

        Camera.main.fieldOfView = PlayerPrefs.GetFloat("fieldOfView", Camera.main.fieldOfView);

        mCamera.mDistanceToCar = PlayerPrefs.GetFloat("mDistanceToCar", mCamera.mDistanceToCar);
        mCamera.mDistanceToCarFar = PlayerPrefs.GetFloat("mDistanceToCarFar", mCamera.mDistanceToCarFar);
        mCamera.mNo2DistanceToCarFar_A = PlayerPrefs.GetFloat("mNo2DistanceToCarFar_A", mCamera.mNo2DistanceToCarFar_A);
        mCamera.mNo2DistanceToCarFar_B = PlayerPrefs.GetFloat("mNo2DistanceToCarFar_B", mCamera.mNo2DistanceToCarFar_B);
        mCamera.mNo2DistanceToCarFar_C = PlayerPrefs.GetFloat("mNo2DistanceToCarFar_C", mCamera.mNo2DistanceToCarFar_C);
    }

    /// <summary>
    /// Five drift values on the car. The threshold slider reaches 2400, a much larger scale than
    /// the other drift rows.
    /// </summary>
    private void OnShowDrift()
    {
        var index = 0;
        mCar.mDriftRotateCarValue = GUI.HorizontalSlider(new Rect(StartPosX, StartPosY + mSpace * index, EndPosX, mBarSpace), mCar.mDriftRotateCarValue, 0f, 40f);
        GUI.Label(new Rect(StartPosX, StartPosY - mLabelSpace + mSpace * index, Screen.width * 0.9f, 55f), "(0->> " + mCar.mDriftRotateCarValue + " <<-40)漂移时姿态角度叠加值");
        index++;
        PlayerPrefs.SetFloat("mDriftRotateCarValue", mCar.mDriftRotateCarValue);

        mCar.mDriftRotateDirectorValue = GUI.HorizontalSlider(new Rect(StartPosX, StartPosY + mSpace * index, EndPosX, mBarSpace), mCar.mDriftRotateDirectorValue, 0f, 10f);
        GUI.Label(new Rect(StartPosX, StartPosY - mLabelSpace + mSpace * index, Screen.width * 0.9f, 55f), "(0->> " + mCar.mDriftRotateDirectorValue + " <<-10)漂移时速度角度叠加值");
        index++;
        PlayerPrefs.SetFloat("mDriftRotateDirectorValue", mCar.mDriftRotateDirectorValue);

        mCar.mCheckDriftValue  = GUI.HorizontalSlider(new Rect(StartPosX, StartPosY + mSpace * index, EndPosX, mBarSpace), mCar.mCheckDriftValue, 0f, 2400f);
        GUI.Label(new Rect(StartPosX, StartPosY - mLabelSpace + mSpace * index, Screen.width * 0.9f, 55f), "(0->> " + mCar.mCheckDriftValue + " <<-2400)漂移发生时检测值（速度*角度>此值时发生漂移）");
        index++;
        PlayerPrefs.SetFloat("mCheckDriftValue", mCar.mCheckDriftValue);

        mCar.mDriftRotateDecayFactor  = GUI.HorizontalSlider(new Rect(StartPosX, StartPosY + mSpace * index, EndPosX, mBarSpace), mCar.mDriftRotateDecayFactor, 0f, 15f);
        GUI.Label(new Rect(StartPosX, StartPosY - mLabelSpace + mSpace * index, Screen.width * 0.9f, 55f), "(0->> " + mCar.mDriftRotateDecayFactor + " <<-20)漂移时转角耗损系数(耗损 = 速度/(耗损系数*100))");
        index++;
        PlayerPrefs.SetFloat("mDriftRotateDecayFactor", mCar.mDriftRotateDecayFactor);

        mCar.mDriftSteerSensitiveFactor  = GUI.HorizontalSlider(new Rect(StartPosX, StartPosY + mSpace * index, EndPosX, mBarSpace), mCar.mDriftSteerSensitiveFactor, 0f, 2.5f);
        GUI.Label(new Rect(StartPosX, StartPosY - mLabelSpace + mSpace * index, Screen.width * 0.9f, 55f), "(1->> " + mCar.mDriftSteerSensitiveFactor + " <<-2.5)方向盘灵敏度系数");
        index++;
        PlayerPrefs.SetFloat("mDriftSteerSensitiveFactor", mCar.mDriftSteerSensitiveFactor);
    }


    /// <summary>
    /// Restores the five drift keys. mDriftSteerSensitiveFactor is also read in LoadControlConfig,
    /// and both reads use the same key.
    /// </summary>
    private void LoadDriftConfig()
    {
         mCar.mDriftRotateCarValue = PlayerPrefs.GetFloat("mDriftRotateCarValue", mCar.mDriftRotateCarValue);
         mCar.mDriftRotateDirectorValue = PlayerPrefs.GetFloat("mDriftRotateDirectorValue", mCar.mDriftRotateDirectorValue);
         mCar.mCheckDriftValue = PlayerPrefs.GetFloat("mCheckDriftValue", mCar.mCheckDriftValue);
         mCar.mDriftRotateDecayFactor = PlayerPrefs.GetFloat("mDriftRotateDecayFactor", mCar.mDriftRotateDecayFactor);
         mCar.mDriftSteerSensitiveFactor = PlayerPrefs.GetFloat("mDriftSteerSensitiveFactor", mCar.mDriftSteerSensitiveFactor);
    }

    /// <summary>
    /// Four collision values, covering the angle test and the speed and angle factors applied after
    /// contact.
    /// </summary>
    private void OnShowCollider1()
    {
        var index = 0;

        mCar.mCollisionAngle = GUI.HorizontalSlider(new Rect(StartPosX, StartPosY + mSpace * index, EndPosX, mBarSpace), mCar.mCollisionAngle, 0f, 91f);
        GUI.Label(new Rect(StartPosX, StartPosY - mLabelSpace + mSpace * index, Screen.width * 0.9f, 55f), "(0->> " + mCar.mCollisionAngle + " <<-91)判定一次撞击是摩擦还是正撞的角度值(摩擦会修正角度，正撞会停止车辆)");
        index++;
        PlayerPrefs.SetFloat("mCollisionAngle", mCar.mCollisionAngle);

        mCar.mCollisionSaidSlowSpeed = GUI.HorizontalSlider(new Rect(StartPosX, StartPosY + mSpace * index, EndPosX, mBarSpace), mCar.mCollisionSaidSlowSpeed, 0.8f, 1f);
        GUI.Label(new Rect(StartPosX, StartPosY - mLabelSpace + mSpace * index, Screen.width * 0.9f, 55f), "(0.8->> " + mCar.mCollisionSaidSlowSpeed + " <<-1)摩擦后降低速度的百分比");
        index++;
        PlayerPrefs.SetFloat("mCollisionSaidSlowSpeed", mCar.mCollisionSaidSlowSpeed);

        mCar.mCollisionSaidStopSpeed = GUI.HorizontalSlider(new Rect(StartPosX, StartPosY + mSpace * index, EndPosX, mBarSpace), mCar.mCollisionSaidStopSpeed, 0.2f, 1f);
        GUI.Label(new Rect(StartPosX, StartPosY - mLabelSpace + mSpace * index, Screen.width * 0.9f, 55f), "(0.8->> " + mCar.mCollisionSaidStopSpeed + " <<-1)碰撞后停止速度百分比");
        index++;
        PlayerPrefs.SetFloat("mCollisionSaidStopSpeed", mCar.mCollisionSaidStopSpeed);

        mCar.mCollisionSaidResumeAngle = GUI.HorizontalSlider(new Rect(StartPosX, StartPosY + mSpace * index, EndPosX, mBarSpace), mCar.mCollisionSaidResumeAngle, 0f, 0.2f);
        GUI.Label(new Rect(StartPosX, StartPosY - mLabelSpace + mSpace * index, Screen.width * 0.9f, 55f), "(0%->> " + mCar.mCollisionSaidResumeAngle + " <<-0.2)摩擦后恢复角度速度(每帧恢复速度)");
        index++;
        PlayerPrefs.SetFloat("mCollisionSaidResumeAngle", mCar.mCollisionSaidResumeAngle);
    }

    /// <summary>
    /// Reads back the four collision keys saved by OnShowCollider1.
    /// </summary>
    private void LoadColliderConfig1()
    {
         mCar.mCollisionAngle = PlayerPrefs.GetFloat("mCollisionAngle", mCar.mCollisionAngle);
         mCar.mCollisionSaidSlowSpeed = PlayerPrefs.GetFloat("mCollisionSaidSlowSpeed", mCar.mCollisionSaidSlowSpeed);
         mCar.mCollisionSaidStopSpeed = PlayerPrefs.GetFloat("mCollisionSaidStopSpeed", mCar.mCollisionSaidStopSpeed);
         mCar.mCollisionSaidResumeAngle = PlayerPrefs.GetFloat("mCollisionSaidResumeAngle", mCar.mCollisionSaidResumeAngle);
    }

    /// <summary>
    /// Two brake-turn values: a factor and the range that bounds it.
    /// </summary>
    private void OnShowBreakAdd()
    {
        var index = 0;

        mCar.mBreakRotateFactor = GUI.HorizontalSlider(new Rect(StartPosX, StartPosY + mSpace * index, EndPosX, mBarSpace), mCar.mBreakRotateFactor, 0f, 2f);
        GUI.Label(new Rect(StartPosX, StartPosY - mLabelSpace + mSpace * index, Screen.width * 0.9f, 55f), "(0->> " + mCar.mBreakRotateFactor + " <<-2)每帧刹车叠加角 = 当前转向角*刹车时间*刹车叠加系数)");
        index++;
        PlayerPrefs.SetFloat("mBreakRotateFactor", mCar.mBreakRotateFactor);

        mCar.mBreakRotateRange = GUI.HorizontalSlider(new Rect(StartPosX, StartPosY + mSpace * index, EndPosX, mBarSpace), mCar.mBreakRotateRange, 0f, 3f);
        GUI.Label(new Rect(StartPosX, StartPosY - mLabelSpace + mSpace * index, Screen.width * 0.9f, 55f), "(0->> " + mCar.mBreakRotateRange + " <<-3)每帧刹车叠加转向角约束范围");
        index++;
        PlayerPrefs.SetFloat("mBreakRotateRange", mCar.mBreakRotateRange);
    }

    /// <summary>
    /// Restores both brake-turn keys.
    /// </summary>
    private void LoadBreakAdd()
    {
         mCar.mBreakRotateFactor = PlayerPrefs.GetFloat("mBreakRotateFactor", mCar.mBreakRotateFactor);
         mCar.mBreakRotateRange = PlayerPrefs.GetFloat("mBreakRotateRange", mCar.mBreakRotateRange);
    }

    /// <summary>
    /// Neither max HP nor current HP is written to PlayerPrefs. Only the two factors below persist.
    /// </summary>
    private void OnShowHP()
    {
        var index = 0;

        mCar.mParameter.mMaxHP  = GUI.HorizontalSlider(new Rect(StartPosX, StartPosY + mSpace * index, EndPosX, mBarSpace), mCar.mParameter.mMaxHP, 0f, 1000f);
        GUI.Label(new Rect(StartPosX, StartPosY - mLabelSpace + mSpace * index, Screen.width * 0.9f, 55f), "(0->> " + mCar.mParameter.mMaxHP + " <<-1000)最大生命)");
        index++;
        // The upper bound of this slider is the max HP set one row above in the same call, so
        // moving max HP changes this slider's range on the same draw.
        mCar.mHP  = GUI.HorizontalSlider(new Rect(StartPosX, StartPosY + mSpace * index, EndPosX, mBarSpace), mCar.mHP, 0f, mCar.mParameter.mMaxHP);
        GUI.Label(new Rect(StartPosX, StartPosY - mLabelSpace + mSpace * index, Screen.width * 0.9f, 55f), "(0->> " + mCar.mHP + " <<-" + mCar.mParameter.mMaxHP + ")当前生命 不存储");
        index++;

        mCar.mHPSpeedFactor = GUI.HorizontalSlider(new Rect(StartPosX, StartPosY + mSpace * index, EndPosX, mBarSpace), mCar.mHPSpeedFactor, 0f, 1f);
        GUI.Label(new Rect(StartPosX, StartPosY - mLabelSpace + mSpace * index, Screen.width * 0.9f, 55f), "(0->> " + mCar.mHPSpeedFactor + " <<-1)速度随生命衰减百分比即生命每降低1%，初始加速度相应的衰减值");
        index++;
        PlayerPrefs.SetFloat("mHPSpeedFactor", mCar.mHPSpeedFactor);

        mCar.mCollisionHpFactor  = GUI.HorizontalSlider(new Rect(StartPosX, StartPosY + mSpace * index, EndPosX, mBarSpace), mCar.mCollisionHpFactor, 0f, 1000f);
        GUI.Label(new Rect(StartPosX, StartPosY - mLabelSpace + mSpace * index, Screen.width * 0.9f, 55f), "(0->> " + mCar.mCollisionHpFactor + " <<-1000)碰撞时冲量换算掉血量因子(掉血 = 速度*碰撞角/碰撞因子))");
        index++;
        PlayerPrefs.SetFloat("mCollisionHpFactor", mCar.mCollisionHpFactor);
    }

    /// <summary>
    /// Restores the two HP-related factors that OnShowHP saves.
    /// </summary>
    private void LoadHP()
    {
         mCar.mHPSpeedFactor = PlayerPrefs.GetFloat("mHPSpeedFactor", mCar.mHPSpeedFactor);
         mCar.mCollisionHpFactor = PlayerPrefs.GetFloat("mCollisionHpFactor", mCar.mCollisionHpFactor);
    }
}
