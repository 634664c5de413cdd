using UnityEngine;
using I2.Loc;


namespace I2.Loc
{
    /// <summary>
    /// A single translation request. Results lines up with TargetLanguagesCode; there is normally
    /// one entry, but there can be more when translating into every language.
    /// </summary>
    public struct TranslationQuery
    {
        public string OrigText;                // The original text that was translated
        public string Text;                // The original transltion that was asked
        public string LanguageCode;            // The Language that the user requested
        public string [] TargetLanguagesCode;    // Languages they will be translated to
        public string[] Results;                // Normally there is only 1 target language, but in Auto-Translate-All it could be more

        public string [] Tags;                    // Translation Tags
    }
}
