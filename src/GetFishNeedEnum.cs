/// <summary>
/// 获得角色的条件类型
/// </summary>
public enum GetFishNeedEnum
{
    /// <summary>
    /// GetFishInfo parses the fish table's second column by these names, so renaming one breaks
    /// loading of rows that use it.
    /// </summary>
    Coin,
    SpecailCoin,
    DownPath,
    DownSuzi,
    ShareOurGame,
    CommentOurGame,
    RankList,
    SingleLongTime,
    AllLongTime,
    AllFinishTask,
    AllLookAds,
    Escape
}
