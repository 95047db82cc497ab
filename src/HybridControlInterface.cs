/// <summary>An actor that can be played by hand, by AI, or both (LocalPlayer).</summary>
public interface HybridControlInterface
{
    bool IsHybridInput();
}
