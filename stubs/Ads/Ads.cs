// Stand-in for the ad plug-ins (interstitial ads and their show result), which are not available here:
// no ad is shown; each request prints that an interstitial was shown and reports it as finished.
using UnityEngine;

public enum ShowResult
{
    Failed,
    Skipped,
    Finished
}

public class FyberUIManger : MonoBehaviour
{
    public static FyberUIManger Instance;

    void Awake()
    {
        Instance = this;
    }

    public void InterstitialAdsOnclick()
    {
        Debug.Log("ads: interstitial shown");
        SystemCommonEvent.Instance.GameUnityADEvent.Invoke(ShowResult.Finished);
    }
}
