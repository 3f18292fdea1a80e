/// <summary>
/// Four popup message kinds, Confirmation at 0 through ResetData at 3.
/// </summary>
public enum PopupMessageType
{
	Confirmation = 0,
	NotEnoughBloodPoints,
	QuitConfirmation,
	ResetData
}
