public class HitData
{
	public HitType hitPart;
	public string id = "id";	// added for HIT analysis
}
