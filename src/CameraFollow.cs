/*
 * Moves the camera each frame to its target plus Offset. Other scripts set that target through the
 * static instance stored in Awake, and with no target the camera stays where it is.
 */
using UnityEngine;

/// <summary>
/// Keeps the camera on the active fighter.
/// </summary>
public class CameraFollow : MonoBehaviour
{
    public static CameraFollow mInstance;

    public Vector3 Offset;

    private GameObject mTarget;

    void Awake()
    {
        mInstance = this;
    }

    public void SetPlayerAsTarget(GameObject target)
    {
        mTarget = target;
    }

    void Update()
    {
        if (mTarget)
            transform.position = mTarget.transform.position + Offset;
    }
}
