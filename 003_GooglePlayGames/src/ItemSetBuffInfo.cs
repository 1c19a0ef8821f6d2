/// <summary>
/// Holds one set bonus; fields start at zero and nothing checks their range.
/// </summary>
public class ItemSetBuffInfo
{
    /// <summary>
    /// Buff 类别
    /// </summary>
    public int buff;

    /// <summary>
    /// 提升百分比
    /// </summary>
    public float percent;
}
