using UnityEngine;

/// <summary>
/// Values are kept in step with the matching objCmd entries.
/// </summary>
public enum ItemCmd
{   //对应 objCmd 枚举
    CoinAddValue = 0,
}
