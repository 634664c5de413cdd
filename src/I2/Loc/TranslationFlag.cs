/*
 * Byte-sized enum with two values, Normal as 1 and AutoTranslated as 2.
 */
namespace I2.Loc
{
	public enum TranslationFlag : byte
	{
		Normal = 1,
		AutoTranslated = 2
	}
}
