/// <summary>
/// Five implicit values, ACHIEVE_ACCEPTED at 0 through ACHIEVE_LOTTERY_UPDATE at 4; the enum is
/// internal because it has no access modifier.
/// </summary>
enum AchieveEvent
{
    ACHIEVE_ACCEPTED,
    ACHIEVE_COMPLETE,
    ACHIEVE_AWARDED,
    ACHIEVE_POINT_CHANGE,
    ACHIEVE_LOTTERY_UPDATE
}
