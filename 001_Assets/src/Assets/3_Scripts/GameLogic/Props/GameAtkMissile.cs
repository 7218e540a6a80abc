/*
 * Launches a missile from the player's car: InitWithPos snapshots the car, builds six waypoints
 * offset from its local position and starts an iTween path move. Once AnimationEnd sets pathEnd,
 * Update chases the car's current position with one short move at a time, gated by moveEnd.
 * HitTrigger plays the destroy effect, hides the mesh and, three seconds later, restores it and
 * hands the object to the props manager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class GameAtkMissile : GamePropsBase {
    EffectCarDestroy m_Effect;
    MeshFilter m_Mesh;
    GameObject m_Owner;
    float m_carMoveSpeed = 0f;
    Vector3 m_startPos;
    bool m_IsDestroy;

    public List<Vector3> m_path = new List<Vector3>();
    public List<Vector3> m_Localpath = new List<Vector3>();

    /// <summary>
    /// Offsets per waypoint, read by index together with pathX and pathY and scaled by pathRate;
    /// index 0 is zero on every axis, so the first waypoint is the start position itself.
    /// </summary>
    List<float> pathZ = new List<float>
    {
        0, -205 , -211 ,-169, -177 , -273,
    };  

    List<float> pathX = new List<float>
    {
        0 , 80 , 33 ,29, 76 ,94,
    }; 

    List<float> pathY = new List<float>
    {
        0 , 2 , 4,8 ,12 ,15 
    };

    public float pathRate = 1f;
    bool pathEnd = false;

    bool moveEnd = true;

    Vector3 Pos = Vector3.zero;

    protected override void Awake() {
        m_Effect = GetComponentInChildren<EffectCarDestroy>(true);
        m_Mesh = GetComponentInChildren<MeshFilter>(true);

    }


    /// <summary>
    /// iTween calls the handlers named here by method name with the given parameters, so their
    /// signatures must match these values.
    /// </summary>
    void StartPath()
    {
        Hashtable data = new Hashtable();
        data.Add("speed", 500);
        data.Add("easeType", iTween.EaseType.easeInQuint);
        data.Add("path", m_Localpath.ToArray());
        data.Add("orienttopath",true);
        data.Add("onstart", "AnimationStart");
        data.Add("onstartparams", 5f);
        data.Add("onupdate", "AnimationUpdate");
        data.Add("onupdatetarget", gameObject);
        data.Add("onupdateparams", true);
        data.Add("oncomplete", "AnimationEnd");
        data.Add("oncompleteparams", "end");
        data.Add("oncompletetarget", gameObject);
        iTween.MoveTo(gameObject, data);
    }

    public void InitWithPos()
    {


        // The cast throws unless the current level is a GameSceneMainGame.
        GameCarPlayer car = ((GameSceneMainGame)GameSceneManager.Singleton().mCurrentLevel).m_GameCarPlayer;
        m_carMoveSpeed = car.mCurrenMoveSpeed;
        m_Owner = car.gameObject;
        m_startPos = car.transform.localPosition;
        this.transform.position = car.transform.position;
        LogManager.Log("导弹初始的位置"+m_startPos);
        CreatePath();
        StartPath();
    }

    protected override void Update()
    {
        // Nothing happens until the first path ends; after that a new chase move starts only once
        // OnMoveEnd reports the previous one done.
        if (!pathEnd || !moveEnd)
            return;

        GameCarPlayer car = ((GameSceneMainGame)GameSceneManager.Singleton().mCurrentLevel).m_GameCarPlayer;


        Hashtable data = new Hashtable();
        // Height is fixed at 7, while the car's X and Z are read again for each move.
        data.Add("position", new Vector3(car.transform.position.x,7,car.transform.position.z));
        data.Add("orienttopath", true);
        data.Add("time", 0.5f);
        data.Add("easeType", iTween.EaseType.easeInQuint);
        data.Add("oncomplete", "OnMoveEnd");
        data.Add("oncompleteparams", "end");
        data.Add("oncompletetarget", gameObject);
        iTween.MoveTo(gameObject, data);

        LogManager.Log("车的位置" + m_Owner.transform.position);
        LogManager.Log("导弹位置" + transform.position);

        moveEnd = false;
    }

    void OnMoveEnd(string s)
    {
        moveEnd = true;
    }


    /// <summary>
    /// With pathRate 1 and start (10,0,100), waypoint 1 is (10+80, 0+2, 100-205) = (90,2,-105);
    /// m_path holds the same points passed through the owner's TransformPoint.
    /// </summary>
    void CreatePath()
    {
        if (m_path.Count > 0)
            m_path.Clear();

        if (m_Localpath.Count > 0)
            m_Localpath.Clear();
        for (int i = 0; i < pathZ.Count; i ++ )
        {
            float x = m_startPos.x + pathX[i] * pathRate ; 
            float y = m_startPos.y + pathY[i] * pathRate;
            float z = m_startPos.z + pathZ[i] * pathRate;
            m_Localpath.Add(new Vector3(x, y, z));

            Vector3 wordPos =  m_Owner.transform.TransformPoint(new Vector3(x, y, z));
            m_path.Add(wordPos);
        }
    }

    public void HitTrigger(GamePropsTrigger Target)
    {

        // Stops repeat hits during the three-second window from restarting the effect and the
        // coroutine.
        if (m_IsDestroy)
            return;

        //播放车毁坏状态模型
        m_Effect.ShowDestroyEffect();
        m_Mesh.gameObject.SetActive(false);

        m_IsDestroy = true;
        StartCoroutine(WaitDestroy());

        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_CAR_ACTIVE_PROPS, m_CacheSendInfo);
    }

    IEnumerator WaitDestroy()
    {
        yield return new WaitForSeconds(3.0f);
        DestroySelf();
    }

    /// <summary>
    /// Resets the flag and shows the mesh first, so the object reaches the props manager in its
    /// undestroyed state.
    /// </summary>
    void DestroySelf()
    {
        m_IsDestroy = false;
        m_Mesh.gameObject.SetActive(true);
        GamePropsManager.Singleton().DestroyProps(this);
    }

    void OnDrawGizmos()
    {

        if(m_Localpath.Count>0)
        {
            iTween.DrawPath(m_Localpath.ToArray());
        }
        
    }


    void AnimationUpdate(bool f)
    {
        LogManager.Log("update :"+f);
    }

    void AnimationStart(float f)
    {
        LogManager.Log("start :" + f);
    }

    void AnimationEnd(string f)
    {
        LogManager.Log("end : " + f);
        pathEnd = true;
    }

    
}
