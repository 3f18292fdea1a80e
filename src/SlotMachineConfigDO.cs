/// <summary>
/// Bonus amounts for slot machine rewards: blood points, boosters, two kinds of ammunition and time
/// extensions.
/// </summary>
public class SlotMachineConfigDO {

	public int bloodpointBonus = 500;
	public int boosterBonus	= 5;
	public int shotgunShellsBonus = 12;
	public int natoBullets = 50;
	public int bullets9m = 50;
	public int timeExtendBonus = 3;

	public SlotMachineConfigDO ( ) { }

}
