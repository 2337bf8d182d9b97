using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows the video ad that plays while a fight loads.
/// </summary>
public class UnityAdsManager : MonoBehaviour
{
    public static UnityAdsManager mInstance;

    void Awake()
    {
        mInstance = this;
    }

    public void ShowVideo()
    {
        Advertisement.Show("video");
    }
}
