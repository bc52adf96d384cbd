/// <summary>
/// Which list a ShopTableView shows: the effect items (DataCenter.EffectItemDic) or the
/// consumable in-app purchases (DataCenter.IAPDic).
/// </summary>
public enum ShopType
{
    Effect,
    IAP
}
