/*
 * Ties the camera's enabled state to this component's: off after Awake, on while enabled, off when
 * disabled.
 */
using UnityEngine;
public class CameraOptimizeEnable : CameraOptimizeBase
{
    protected override void Awake()
    {
        base.Awake();
        EnableCamera(false);
    }
    void OnEnable()
    {
        EnableCamera(true);
    }
    void OnDisable()
    {
        EnableCamera(false);
    }
}
