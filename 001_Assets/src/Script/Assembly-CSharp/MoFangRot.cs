/*
 * Spins the object about its local z axis at m_RotateSpeed times 100 degrees per second.
 */
using UnityEngine;

public class MoFangRot : MonoBehaviour
{
	
    public float m_RotateSpeed;

    private Transform m_CurrentTransform;

    void Awake()
    {
        m_CurrentTransform = transform;
    }

    void Update()
    {
        m_CurrentTransform.Rotate(Vector3.forward * Time.deltaTime * m_RotateSpeed * 100f);
    }

}
