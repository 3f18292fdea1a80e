/// <summary>
/// Plain class holding nothing but an empty public constructor.
/// </summary>
public class IPart
{
	public IPart ()
	{
	}
}
