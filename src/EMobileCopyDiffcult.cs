/// <summary>
/// Copy difficulties. Hardest is 1 and Harder is 2, so the values do not rise with difficulty.
/// </summary>
public enum EMobileCopyDiffcult
{
    ECopyDiffcultNormal = 0,
    ECopyDiffcultHardest = 1,
    ECopyDiffcultHarder = 2,
}
