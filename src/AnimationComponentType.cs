/// <summary>
/// Numbers five UI component kinds from zero; Last equals 5, their count.
/// </summary>
public enum AnimationComponentType
{
	UIPanelAlpha = 0,
	UISlicedSprite,
	UILabel,
	UISprite,
	UIFilledSprite,
	Last
}
