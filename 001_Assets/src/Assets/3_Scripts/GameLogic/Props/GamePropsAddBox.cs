/*
 * A box prop that, when the car touches it, bursts into m_GoldCount gold props scattered ahead
 * along the center path. Start first runs that many gold instances through GamePropsManager.
 * HitTrigger then starts the base pickup animation, spawns and launches the gold through OpenBox,
 * and sends the props event with the box position in pSubSender.
 */
using UnityEngine;

public class GamePropsAddBox : GamePropsBase
{
    public GamePropsBase m_Prefab;
    public int m_GoldCount;

    protected override void Awake()
    {
        base.Awake();
        m_PropsType = EPropsType.Box;
    }

    void Start()
    {
        CreateGoldObject();
    }

    /// <summary>
    /// Requests m_GoldCount instances of m_Prefab and then hands each back through DestroyProps,
    /// stopping at the first null the manager returns.
    /// </summary>
    public void CreateGoldObject()
    {
        var objs = new GamePropsBase[m_GoldCount];
        for (var i = 0; i < m_GoldCount; ++i)
        {
            objs[i] = GamePropsManager.Singleton().GetNewProps(m_Prefab);
            if (null == objs[i])
            {
                return;
            }
        }

        for (var i = 0; i < m_GoldCount; ++i )
        {
            GamePropsManager.Singleton().DestroyProps(objs[i]);
        }
    }

	
	public void HitTrigger(GamePropsTrigger Target)
    {
        if (!m_IsActive)
            return;

		ActiveProps(Target.m_CurrentInfo.gameObject.transform);

        OpenBox();

        m_CacheSendInfo.m_Target = Target.m_CurrentInfo.gameObject;
        m_CacheSendInfo.m_PropsType = EPropsType.Box;
        m_CacheSendInfo.pSubSender = transform.position;

        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_CAR_ACTIVE_PROPS, m_CacheSendInfo);
    }

    
    public void OpenBox()
    {
        // The offset from the nearest center-path node to the next one is added to the box
        // position, so the gold lands about one path segment further along.
        var centerIndex = GameSceneCenterPathManager.Singleton().GetClosetNodeIndex(transform.position, 0, 0);
        var nodePos = GameSceneCenterPathManager.Singleton().GetNodePosWithIndex(centerIndex);
        var nodePos2 = GameSceneCenterPathManager.Singleton().GetNodePosWithIndex(centerIndex + 1);
        var targetPos = transform.position + (nodePos2 - nodePos);
        var distance = GameSceneCenterPathManager.Singleton().GetDistanceWithIndex(centerIndex, centerIndex+1, transform.position);
        // Distances of magnitude 15 or less become 0, e.g. 12 becomes 0 while -20 stays -20;
        // PlayBoxOpen picks its own lateral offsets for 0.
        distance = Mathf.Abs(distance) > 15 ? distance : 0;
        // The current level must be a GameSceneMainGame, or this cast throws.
        var speed = ((GameSceneMainGame)GameSceneManager.Singleton().mCurrentLevel).m_GameCarPlayer.rigidbody.velocity.magnitude;
        for (var i = 0; i < m_GoldCount; ++i )
        {
            var obj = GamePropsManager.Singleton().GetNewProps(m_Prefab);
            if (null == obj)
            {
                return;
            }
            GameObjectTool.AttachToFatherWithRestore(obj.gameObject, gameObject.transform.parent.gameObject);
            // Random jitter of up to 1 unit vertically, 1.5 sideways and 1 forward keeps the coins
            // from stacking on one point.
            Vector3 endPos = targetPos + Vector3.up * Random.Range(-1f, 1f) + Vector3.right * Random.Range(-1.5f, 1.5f) + Vector3.forward * Random.Range(-1f, 1f);
            obj.gameObject.transform.position = endPos;
            obj.GetComponent<GamePropsBoxOpen>().SetCanTrigger(false);
            obj.GetComponent<GamePropsBoxOpen>().PlayBoxOpen(Mathf.Abs(speed), m_GoldCount, i, centerIndex, distance);
        }
    }


    public override void ActiveProps(Transform Target)
    {
        base.ActiveProps(Target);
    }


}
