/*
 * Activates this object's children only while the main camera is within 500 units and facing them,
 * and deactivates them otherwise.
 */
using UnityEngine;

public class GamePropsVisable : MonoBehaviour 
{
	private Transform m_CameraTransform;
	private Transform m_CurrentTranform;
	private float m_VisableDistance = 250000f;
	void Awake()
	{
		m_CurrentTranform = transform;
	}

	void Update()
	{
		if(m_CurrentTranform.childCount <= 0)
			return;

		// Camera.main may not exist yet, so the lookup is retried each frame until it does.
		if(m_CameraTransform == null)
		{
			m_CameraTransform = Camera.main == null? null : Camera.main.transform;
			return;
		}

		Vector3 Vec = m_CurrentTranform.position - m_CameraTransform.position;

		// 250000 is a squared distance, that is 500 units.
		if(Vec.sqrMagnitude < m_VisableDistance && Vector3.Dot(Vec,m_CameraTransform.forward) > 0)
		{
			// The first child's state stands for all children, so the loop runs only when the
			// state flips.
			if(!m_CurrentTranform.GetChild(0).gameObject.activeSelf)
			{
				for(int i = 0; i < m_CurrentTranform.childCount; ++i)
				{
					m_CurrentTranform.GetChild(i).gameObject.SetActive(true);
				}
			}
		}
		else
		{
            if (m_CurrentTranform.GetChild(0).gameObject.activeSelf)
            {
                for (int i = 0; i < m_CurrentTranform.childCount; ++i)
                {
                    m_CurrentTranform.GetChild(i).gameObject.SetActive(false);
                }
            }
		}
	}

}
