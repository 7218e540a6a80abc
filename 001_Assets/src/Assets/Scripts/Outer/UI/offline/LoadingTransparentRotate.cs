/// <summary>
/// Spins this transform about Z by RotateSpeed degrees on every even frame, pausing while the
/// nearest Camera in its parents, found at Start, is disabled.
/// </summary>
public class LoadingTransparentRotate : Controller
{
    private UnityEngine.Transform m_pCurrentTransform;
    private UnityEngine.Camera m_pCurrentCamera;

    public float RotateSpeed;
	
	void Start ()
    {
        m_pCurrentTransform = this.transform;
        m_pCurrentCamera = NGUITools.FindInParents<UnityEngine.Camera>(this.transform);
	}
	
	void Update ()
	{
	    if (m_pCurrentCamera.enabled==false)
	    {
	        return;
	    }
	    if (UnityEngine.Time.frameCount % 2 == 0)
	    {
	        m_pCurrentTransform.eulerAngles += new UnityEngine.Vector3(0, 0, RotateSpeed);
	    }
	}
}
