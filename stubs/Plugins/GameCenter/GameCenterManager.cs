// Stand-in for the Game Center plug-in: keeps the achievement progress the game reports (id -> sum of progress)
// and logs each report.
using System.Collections.Generic;
using UnityEngine;

public class GameCenterManager
{
	static GameCenterManager instance;
	readonly Dictionary<string, float> progress = new Dictionary<string, float>();

	public static GameCenterManager Instance
	{
		get
		{
			if (instance == null)
				instance = new GameCenterManager();
			return instance;
		}
	}

	public void Initialize() { }

	public void AddAchievementProgress(string achievementId, float progress)
	{
		float current;
		this.progress.TryGetValue(achievementId, out current);
		this.progress[achievementId] = current + progress;
		Debug.Log("Game Center: achievement " + achievementId + " +" + progress + ", progress " + this.progress[achievementId]);
	}
}
