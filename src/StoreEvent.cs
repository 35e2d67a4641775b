/// <summary>
/// Enum with one event key, so its only value is 0.
/// </summary>
public enum StoreEvent
{
    SUBSCRIPTION_UPDATE // 订阅状态更新
}
