using UnityEngine;

/// <summary>
/// Carried by every element and player form; GameController.SetValue fills it from the element table.
/// </summary>
public class GameElement : MonoBehaviour
{
    public int Id;
    public float MoveSpeed;
    public int LimitCount;
}

public class GameElementInfo
{
    /// <summary>
    /// 把配置表的数值赋给元素
    /// </summary>
    public void SetPropertyInfo(GameElementDataTableInfo config, GameElement element)
    {
        element.MoveSpeed = config.MoveSpeed;
        element.LimitCount = config.LimitCount;
    }
}
