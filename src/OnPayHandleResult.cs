/// <summary>
/// 支付SDK返回结果：结果码、计费点、价格
/// </summary>
public delegate void OnPayHandleResult(int resultCode, int chargeId, int price);
