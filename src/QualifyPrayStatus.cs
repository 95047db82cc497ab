// The state of the ranked challenge's prayer buff: none (a prayer may be made) or running.
public enum QualifyPrayStatus
{
    CanPray,
    Praying,
}
