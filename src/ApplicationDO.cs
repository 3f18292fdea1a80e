/// <summary>
/// Holds path and file name settings as plain strings: directory segments that end in a slash,
/// account and backup names, a log name base and extension, weapon, screenshot and four
/// localization file names, plus a mission counter that starts at 3.
/// </summary>
public class ApplicationDO {

	public string appDir = "RedsRevenge/";
	public string gameDir = "Resources/ApplicationData/GameData/";
	public string dataDir = "Data/";
	public string accDir = "Account/";
	public string locDir = "Localization/";
	public string logDir = "Logs/";

	public string accfn = "rr_acct.kcya";
	public string accBackupfn = "rr_acct_backup.kcya";

	public string logbasefn = "rr_log_";
	public string logfileext = ".kcyo";

	public string weaponsfn = "rr_weapons.txt";
	public string screenshotfn = "screenshot.png";
	public string locenfn = "rr_locen.txt";
	public string locjpfn = "rr_locjp.txt";
	public string loccnfn = "rr_loccn.txt";
	public string lockrfn = "rr_lockr.txt";

	/// <summary>
	/// These four fields start null, unlike the preset strings above.
	/// </summary>
	public string accbfp;
	public string logbfp;
	public string weaponsbfp;
	public string locbfp;

	public int missionCtr = 3;


}
