using UnityEngine;

/// <summary>
/// The camera's script; ResetCam puts the camera back where it started.
/// </summary>
public class CamRotateAroundCircle : MonoBehaviour
{
    public static CamRotateAroundCircle _instance;

    private Vector3 startPosition;
    private Vector3 startAngles;

    void Awake()
    {
        _instance = this;
        startPosition = transform.localPosition;
        startAngles = transform.localEulerAngles;
    }

    public void ResetCam()
    {
        transform.localPosition = startPosition;
        transform.localEulerAngles = startAngles;
    }
}
