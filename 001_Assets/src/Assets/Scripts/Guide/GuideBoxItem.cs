/*
 * Places a guide highlight over a target's click area. It maps the target's BoxCollider from its
 * own UI camera into this item's camera space, moves and sizes the box and dark background there,
 * and sets up a tween that slides an arrow toward the box. showBox must run first: the arrow stays
 * hidden until setBoxVisible, and the corner getters read the size showBox stored.
 */
using UnityEngine;

public class GuideBoxItem : MonoBehaviour {

    public UISprite m_boxSP;
    public UITexture m_bg;
    public UISprite m_arrowSP;
    public Camera m_camera;
    public Transform m_transform;

    private TweenPosition_Extern m_arrowTW;
    private float m_width;//box宽
    private float m_height;//box高
    private int moveDis = 100;

	// Use this for initialization
	void Start () {
	
	}

    public void showBox(GameObject go,bool isForce = false)
    {
        BoxCollider collider = go.GetComponentInChildren<BoxCollider>();
        Camera camera = OtherTool.GetTargetUICamera(collider.transform);
        // Screen position from the target's own camera, given the depth of m_transform under
        // m_camera so ScreenToWorldPoint lands on this item's plane.
        Vector3 v = camera.WorldToScreenPoint(collider.transform.position);
        Vector3 v2 = m_camera.WorldToScreenPoint(m_transform.position);
        v.z = v2.z; // 使用m_camera下的z

        //这句话现实意义是，把box节点的坐标，设置成了相机校准之后的坐标。
        Vector3 progetWorldPos = m_camera.ScreenToWorldPoint(v);
        OtherTool.FixTransformParent(m_transform, this.transform);
        m_boxSP.transform.position = progetWorldPos;


        //这句话现实意义是，将黑色透明的矩形补间，放到了正确的位置上。
        Vector3 spLocalPos = m_boxSP.transform.localPosition;
        // The collider's center is added in local space so the box covers an off-center collider.
        Vector3 offset = go.GetComponentInChildren<BoxCollider>().center;
        Vector3 j = new Vector3(spLocalPos.x + offset.x, spLocalPos.y + offset.y, spLocalPos.z + offset.z);
        m_boxSP.transform.localPosition = j;
        m_bg.transform.localPosition = j;
        // 设置大小
        Vector3 battonClickSyze = go.GetComponentInChildren<BoxCollider>().size;
        int n;
        if ((int)battonClickSyze.x > (int)battonClickSyze.y)
        {
            n = (int)go.GetComponentInChildren<BoxCollider>().size.y;
        }
        else
        {
            n = (int)go.GetComponentInChildren<BoxCollider>().size.x;
        }
        // The minus 50 here and plus 50 below cancel out: a 120.7 by 40.2 collider ends as m_width
        // 120 and m_height 40, with the background 121 by 40.
        m_width = (int)go.GetComponentInChildren<BoxCollider>().size.x - 50;
        m_height = (int)go.GetComponentInChildren<BoxCollider>().size.y - 50;


        // 设置箭头位置和朝向
        m_arrowTW = this.m_arrowSP.gameObject.GetComponent<TweenPosition_Extern>();
        if (m_arrowTW != null)
        {
            // The quadrant of the box around the local origin decides the arrow: it slides moveDis
            // toward the origin on each axis, e.g. j = (200, 150) gives to = (100, 50) with a -45
            // degree turn. Rotate turns relative to the arrow's current rotation.
            if (j.x > 0)
            {
                if (j.y > 0)
                {
                    m_arrowTW.to = new Vector3(j.x - moveDis, j.y - moveDis, j.z);
                    m_arrowTW.transform.Rotate(new Vector3(0, 0, -45));
                }
                else
                {
                    m_arrowTW.to = new Vector3(j.x - moveDis, j.y + moveDis, j.z);
                    m_arrowTW.transform.Rotate(new Vector3(0, 0, -135));
                }
            }
            else
            {
                if (j.y > 0)
                {
                    m_arrowTW.to = new Vector3(j.x + moveDis, j.y - moveDis, j.z);
                    m_arrowTW.transform.Rotate(new Vector3(0, 0, 45));
                }
                else
                {
                    m_arrowTW.to = new Vector3(j.x + moveDis, j.y + moveDis, j.z);
                    m_arrowTW.transform.Rotate(new Vector3(0, 0, 135));
                }
            }
            m_arrowSP.transform.localPosition = j;
            m_arrowTW.from = j;
            m_arrowTW.Play();
        }

        // 设置长宽
        m_width += 50;
        m_height += 50;
        m_bg.SetDimensions((int)m_width + 1, (int)m_height);
        // The dark background shows only for forced steps; the box is always 300 square.
        m_bg.gameObject.SetActive(isForce);
        n = 300;
        m_boxSP.width = m_boxSP.height = n;
        m_arrowSP.gameObject.SetActive(false);
    }

    public void setBoxVisible()
    {
        m_arrowSP.gameObject.SetActive(true);
    }

    /// <summary>
    /// Corners are the box center plus or minus half the stored size; e.g. center (0, 0) with 120
    /// by 40 gives (-60, 20). Before showBox they all return the center.
    /// </summary>
    public Vector3 getPos_L_U()
    {
        return new Vector3(m_boxSP.transform.localPosition.x - m_width / 2, m_boxSP.transform.localPosition.y + m_height / 2, 0);
    }

    public Vector3 getPos_L_D()
    {
        return new Vector3(m_boxSP.transform.localPosition.x - m_width / 2, m_boxSP.transform.localPosition.y - m_height / 2, 0);
    }

    public Vector3 getPos_R_U()
    {
        return new Vector3(m_boxSP.transform.localPosition.x + m_width / 2, m_boxSP.transform.localPosition.y + m_height / 2, 0);
    }

    public Vector3 getPos_R_D()
    {
        return new Vector3(m_boxSP.transform.localPosition.x + m_width / 2, m_boxSP.transform.localPosition.y - m_height / 2, 0);
    }
}
