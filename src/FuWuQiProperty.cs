/// <summary>
/// 附属武器（玩家拥有的一把副武器）的存档数据
/// </summary>
public class FuWuQiProperty
{
    /// <summary>
    /// 武器类型，(int)WuQiType，也是 limitConfig 的 id
    /// </summary>
    public int PROPERTY_TYPE;
    /// <summary>
    /// 拥有的属性种类：0 火力，1 强度，2 价值，3 收益；星级 = 数组长度
    /// </summary>
    public int[] hasProperty;
    /// <summary>
    /// 火力等级（armsConfig id）
    /// </summary>
    public int PROPERTY_ATK_LV = 1;
    /// <summary>
    /// 强度等级（armsConfig id）
    /// </summary>
    public int PROPERTY_STRENGTH_LV = 1;
    /// <summary>
    /// 价值等级（goldConfig id）
    /// </summary>
    public int PROPERTY_COST_LV = 1;
    /// <summary>
    /// 收益等级（goldConfig id）
    /// </summary>
    public int PROPERTY_EARNINGS_LV = 1;
    /// <summary>
    /// 出售价格，大数字符串
    /// </summary>
    public string PROPERTY_SELL_PRICE = "0";

    /// <summary>
    /// 读档用（LitJson 需要无参构造）
    /// </summary>
    public FuWuQiProperty()
    {
    }

    public FuWuQiProperty(int p_type, int[] p_hasProperty)
    {
        PROPERTY_TYPE = p_type;
        hasProperty = p_hasProperty;
    }
}
