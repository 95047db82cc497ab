// The state of the ranked challenge's prayer buff.
public enum QualifyPrayStatus
{
}
