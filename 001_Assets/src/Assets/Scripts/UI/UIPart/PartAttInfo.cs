
/// <summary>
/// 改装前后的一项属性对比
/// </summary>
public class PartAttInfo
{
    public string name;
    /// <summary>
    /// old_val and new_val are this attribute before and after modifying.
    /// </summary>
    public float old_val;
    public float new_val;
    public float max;
    public float org_val;
    public float diff;
}
