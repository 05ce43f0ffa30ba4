using UnityEngine.Events;

/// <summary>
/// Events shared across scenes: language changes and ad results.
/// </summary>
public class SystemCommonEvent
{
    public static SystemCommonEvent Instance = new SystemCommonEvent();
    public UnityEvent<OpenCloseSettign> UpdateUILanguageEvent = new UnityEvent<OpenCloseSettign>();
    public UnityEvent<ShowResult> GameUnityADEvent = new UnityEvent<ShowResult>();
}

public enum OpenCloseSettign
{
    UILanguage
}
