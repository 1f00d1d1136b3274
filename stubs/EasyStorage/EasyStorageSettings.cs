// Replacement for the EasyStorage library's settings: the languages its prompts would use.
// There are no prompts here, so the list is only kept.
namespace EasyStorage
{
    /// <summary>
    /// Library-wide settings.
    /// </summary>
    public static class EasyStorageSettings
    {
        static Language[] supportedLanguages;

        public static void SetSupportedLanguages(params Language[] languages)
        {
            supportedLanguages = languages;
        }
    }

    public enum Language
    {
        English,
    }
}
