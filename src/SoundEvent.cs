/// <summary>
/// Enum with a single event key, MUTE_UPDATE, whose value is 0.
/// </summary>
public enum SoundEvent
{
    MUTE_UPDATE
}
