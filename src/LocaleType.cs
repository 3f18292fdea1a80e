/// <summary>
/// Splits locales into Japanese, value 0, and Others, value 1.
/// </summary>
public enum LocaleType
{
	Japanese = 0,
	Others
}
