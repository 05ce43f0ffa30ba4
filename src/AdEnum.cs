/// <summary>
/// What the ad being watched pays for.
/// </summary>
public enum AdEnum
{
    None,
    AddCoin,
    OneMore,
    FinishTaskAward
}
