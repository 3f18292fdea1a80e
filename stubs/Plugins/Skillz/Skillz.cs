// Stand-in for the Skillz tournament SDK: a device without a Skillz account. The lobby does not open, reports
// are only logged; Active and Game are the state the game sets.
//
// Match message (what SkillzDelegate.receiveSkillzMessage receives), one plain format:
//   key=value;key=value;...   e.g.  Title=Forest Duel;Duration=90;Stage=2;TerrainType=1;WolfHp=150;TypeKnife=1
// Keys read by Tournament: Duration (int, seconds), Stage (int), TerrainType (SkillzManager.TerrainType number:
// 1 FOREST, 2 DESERT, 3 CEMETERY, other: random terrain), Title (text), WolfHp (number), and the flags
// TypeKnife, ComboMaster, KillWolfBonus (on when 1 or true). A missing key gives 0, empty text or off.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Skillz
{
	public static bool Active;
	public static Tournament Game;

	public static Dictionary<string, string> stringToDictionary(string message)
	{
		Dictionary<string, string> rules = new Dictionary<string, string>();
		foreach (string pair in message.Split(';'))
		{
			int eq = pair.IndexOf('=');
			if (eq > 0)
				rules[pair.Substring(0, eq).Trim()] = pair.Substring(eq + 1);
		}
		return rules;
	}

	public static void StartSkillzActivity()
	{
		Debug.Log("Skillz: no Skillz account on this device, the tournament lobby does not open");
	}

	public static void AbortGame() { Debug.Log("Skillz.AbortGame"); }

	public static void ReportStats(int score, Dictionary<string, string> stats) { Debug.Log("Skillz.ReportStats: " + score); }

	public static void ReportFinalScore(Dictionary<string, string> customScoreFormat) { Debug.Log("Skillz.ReportFinalScore"); }

	public class Tournament
	{
		public int Duration;
		public int Stage;
		public long TerrainType;
		public string Title;
		public float WolfHp;
		readonly bool typeKnife;
		readonly bool comboMaster;
		readonly bool killWolfBonus;

		public Tournament(Dictionary<string, string> rules)
		{
			Duration = (int)Number(rules, "Duration");
			Stage = (int)Number(rules, "Stage");
			TerrainType = (long)Number(rules, "TerrainType");
			WolfHp = (float)Number(rules, "WolfHp");
			Title = rules.ContainsKey("Title") ? rules["Title"] : string.Empty;
			typeKnife = Flag(rules, "TypeKnife");
			comboMaster = Flag(rules, "ComboMaster");
			killWolfBonus = Flag(rules, "KillWolfBonus");
		}

		public bool isTypeKnife() { return typeKnife; }

		public bool isComboMaster() { return comboMaster; }

		public bool hasKillWolfBonus() { return killWolfBonus; }

		static double Number(Dictionary<string, string> rules, string key)
		{
			double value;
			return rules.ContainsKey(key) && double.TryParse(rules[key], NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0;
		}

		static bool Flag(Dictionary<string, string> rules, string key)
		{
			return rules.ContainsKey(key) && (rules[key].Trim() == "1" || rules[key].Trim().ToLowerInvariant() == "true");
		}
	}
}
