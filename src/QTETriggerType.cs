/// <summary>
/// Four triggers numbered 0 to 3, with Trigger1 as 0.
/// </summary>
public enum QTETriggerType
{
	Trigger1 = 0,
	Trigger2,
	Trigger3,
	Trigger4
}
