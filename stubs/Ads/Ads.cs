// Stand-in for the ad plug-ins (interstitial ads and their show result), which are not available here:
// no ad is shown; each request prints that an interstitial is shown, and, as a plug-in reports the result
// once the ad has played and closed, reports it finished AdLength seconds later (a short ad's length).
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
    public const float AdLength = 3f;

    void Awake()
    {
        Instance = this;
    }

    public void InterstitialAdsOnclick()
    {
        Debug.Log("ads: interstitial shown");
        Invoke("AdClosed", AdLength);
    }

    void AdClosed()
    {
        Debug.Log("ads: interstitial finished");
        SystemCommonEvent.Instance.GameUnityADEvent.Invoke(ShowResult.Finished);
    }
}
