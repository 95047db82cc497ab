/// <summary>
/// Conversion factors shared by the game's arithmetic.
/// </summary>
public static class MathConstant
{
    // thousandths (milliseconds) to units (seconds)
    public const float kThousandthConvertRatio = 0.001f;
}
