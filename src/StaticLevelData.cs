/*
 * Keeps two lookup tables keyed by the integers 0 to 25 in one lazily created shared instance.
 * getInstance builds it on the first call, and because the constructor is private, that is the
 * only way to obtain one.
 */
using UnityEngine;
using System.Collections.Generic;

public class StaticLevelData
{
	/// <summary>
	/// Rises with the key: 100 for keys 0 to 2, then steps of 10 through key 20, then larger steps
	/// up to 400 at key 25. The field is public and mutable, so any edit is seen by every caller of
	/// the shared instance.
	/// </summary>
	public Dictionary<int, int> HPWolfLevel = new Dictionary<int,int>();
	/// <summary>
	/// Falls by 10 every three keys, from 110 at keys 1 to 3 down to 30 at key 25; key 0 alone
	/// holds 120.
	/// </summary>
	public Dictionary<int, int> HPWolfTimeLevel = new Dictionary<int,int>();

	StaticLevelData()
	{
		// Only keys 0 to 25 are added, so reading any other key through the indexer throws
		// KeyNotFoundException.
		HPWolfLevel.Add(0, 100);
		HPWolfLevel.Add(1, 100);
		HPWolfLevel.Add(2, 100);
		HPWolfLevel.Add(3, 120);
		HPWolfLevel.Add(4, 120);
		HPWolfLevel.Add(5, 130);
		HPWolfLevel.Add(6, 130);
		HPWolfLevel.Add(7, 140);
		HPWolfLevel.Add(8, 140);
		HPWolfLevel.Add(9, 150);
		HPWolfLevel.Add(10, 150);
		HPWolfLevel.Add(11, 160);
		HPWolfLevel.Add(12, 160);
		HPWolfLevel.Add(13, 170);
		HPWolfLevel.Add(14, 170);
		HPWolfLevel.Add(15, 180);
		HPWolfLevel.Add(16, 180);
		HPWolfLevel.Add(17, 190);
		HPWolfLevel.Add(18, 200);
		HPWolfLevel.Add(19, 210);
		HPWolfLevel.Add(20, 220);
		HPWolfLevel.Add(21, 240);
		HPWolfLevel.Add(22, 280);
		HPWolfLevel.Add(23, 300);
		HPWolfLevel.Add(24, 350);
		HPWolfLevel.Add(25, 400);

		HPWolfTimeLevel.Add(0, 120);
		HPWolfTimeLevel.Add(1, 110);
		HPWolfTimeLevel.Add(2, 110);
		HPWolfTimeLevel.Add(3, 110);
		HPWolfTimeLevel.Add(4, 100);
		HPWolfTimeLevel.Add(5, 100);
		HPWolfTimeLevel.Add(6, 100);
		HPWolfTimeLevel.Add(7, 90);
		HPWolfTimeLevel.Add(8, 90);
		HPWolfTimeLevel.Add(9, 90);
		HPWolfTimeLevel.Add(10, 80);
		HPWolfTimeLevel.Add(11, 80);
		HPWolfTimeLevel.Add(12, 80);
		HPWolfTimeLevel.Add(13, 70);
		HPWolfTimeLevel.Add(14, 70);
		HPWolfTimeLevel.Add(15, 70);
		HPWolfTimeLevel.Add(16, 60);
		HPWolfTimeLevel.Add(17, 60);
		HPWolfTimeLevel.Add(18, 60);
		HPWolfTimeLevel.Add(19, 50);
		HPWolfTimeLevel.Add(20, 50);
		HPWolfTimeLevel.Add(21, 50);
		HPWolfTimeLevel.Add(22, 40);
		HPWolfTimeLevel.Add(23, 40);
		HPWolfTimeLevel.Add(24, 40);
		HPWolfTimeLevel.Add(25, 30);
	}

	#region Singleton
	private static StaticLevelData instance = null;
	public static StaticLevelData getInstance() 
	{ 
		if (instance == null)
		{
			instance = new StaticLevelData();
		}
		return instance;
    }
	#endregion
}
