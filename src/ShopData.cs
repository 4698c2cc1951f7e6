using UnityEngine;

/// <summary>
/// 商店数据
/// </summary>
public class ShopData
{
    /// <summary>
    /// ID
    /// </summary>
    public int ID { get; set; }
    /// <summary>
    /// 商品标题
    /// </summary>
    public string Title { get; set; }
    /// <summary>
    /// 图片地址
    /// </summary>
    public string Icon { get; set; }
    /// <summary>
    /// 货币类型
    /// </summary>
    public CurrencyType Type { get; set; }

    int curPrice;
    int curPriceKey;
    /// <summary>
    /// 商品价格
    /// </summary>
    public int Price
    {
        get
        {
            return curPrice ^ curPriceKey;
        }
        set
        {
            curPriceKey = Random.Range(0, 65535);
            curPrice = value ^ curPriceKey;
        }
    }
    /// <summary>
    /// 商品折扣
    /// </summary>
    public int Discount { get; set; }
    /// <summary>
    /// 商品描述
    /// </summary>
    public string Describe { get; set; }
    /// <summary>
    /// 属性类型
    /// </summary>
    public PropType[] ParamTypes { get; set; }
    /// <summary>
    /// 属性
    /// </summary>
    public int[] Params { get; set; }

}
