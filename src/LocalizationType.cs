namespace Framework.Data
{
    // The localization under its framework name: simplified Chinese is CNS.
    public static class LocalizationType
    {
        public const E_LocalizationType Localization_CNS = E_LocalizationType.Chinese;
    }
}
