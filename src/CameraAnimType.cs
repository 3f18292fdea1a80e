/// <summary>
/// Four camera animation cases, Intro at 0 through WolfKilled at 3.
/// </summary>
public enum CameraAnimType
{
	Intro = 0,
	RedStopped,
	RedStumbled,
	WolfKilled
}
