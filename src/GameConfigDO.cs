/// <summary>
/// Default gameplay tuning values: starting blood points, start delay, boost length, health, timer
/// length and combo interval.
/// </summary>
public class GameConfigDO {

	public int initialBloodPoint = 0 ;

	public float startOffsetDuration = 4 ;
	public float boostDuration = 5;

	public float initialHealth = 1;

	public int initialTimer = 120;
	
	public float comboInterval = 2;


	public GameConfigDO ( ) { }





}
