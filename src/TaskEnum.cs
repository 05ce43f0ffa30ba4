/// <summary>
/// 任务类型; Single* count within one round, All* keep progress across rounds.
/// </summary>
public enum TaskEnum
{
    SingleEatSmall,
    SingleLiftTimeSpan,
    SingleGetSpecailCoin,
    SingleGetCoin,
    KeepNotBig,
    AllEatSmall,
    AllGetCoin,
    AllGetSpecailCoin,
    AllLifeTime
}
