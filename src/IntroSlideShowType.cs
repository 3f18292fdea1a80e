/// <summary>
/// Two slideshow variants: Clean at 0 and Blood at 1.
/// </summary>
public enum IntroSlideShowType
{
	Clean = 0,
	Blood
}
