public class HitDC
{
	public HitType hitPart;

	public int damage;			// added for DMG report: maximum damage inflicted
	public float totalDamage;	// added for DMG report: total damage
	public int hits;			// added for DMG report: number of hits
	public string id = "id";	// added for HIT analysis

	public PartType part = PartType.Arms;// added for HIT analysis
}
