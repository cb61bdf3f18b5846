/*
 * Holds a request's term, text, language codes and result array. The TranslationFlag bits 0x01 and
 * 0x02 combine, and 0xFF covers both.
 */
namespace I2.Loc
{
    public struct TranslationRequest
    {
        public string Term, Text, LanguageCode;
        public string[] TargetLanguagesCode;
        public string[] Results;
    }

    public enum TranslationFlag : byte
    {
        AutoTranslated_Normal = 0x01,
        AutoTranslated_Touch = 0x02,
	    AutoTranslated_All = 0xFF
    }
}
