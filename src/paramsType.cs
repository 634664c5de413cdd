/// <summary>
/// Internal enum of six parameter kinds, NONE as 0 through URLRATE as 5.
/// </summary>
internal enum paramsType
{
	NONE = 0,
	CHANNEL = 1,
	ADTIME = 2,
	INTERNUM = 3,
	URLGAME = 4,
	URLRATE = 5,
}
