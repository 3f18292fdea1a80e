/*
 * Keeps a pool of bullet objects and hands them out in round-robin order. Assigning a list through
 * bulletList parks every bullet at bulletPosition and deactivates it. Each request then moves the
 * index on by one, wrapping at the list size, and activates that bullet before returning it.
 */
using System.Collections.Generic;
using UnityEngine;
#pragma warning disable
public class BulletAssetHandler
{
	public GameObject parent;
	public Vector3 bulletPosition = new Vector3 (0.0f, 0.0f, 0.0f);

	private int _index;
	private List<BulletVC> _bulletList = new List<BulletVC> ();

	public BulletAssetHandler()
	{
	}

	/// <summary>
	/// Assigning a list also resets and hides every bullet in it; assigning null (as clear does)
	/// leaves nothing to reset.
	/// </summary>
	public List<BulletVC> bulletList
	{
		get 
		{
			return _bulletList; 
		}
		set
		{
			_bulletList = value;
			setPostions();
		}
	}
	
	public GameObject getNextBulletGO()
	{
		nextCycle ();
		return bulletList [_index].go;
	}

	public BulletVC getNextBullet()
	{
		nextCycle ();
		return bulletList [_index];
	}

	/// <summary>
	/// Needs a non-empty list. The first call after construction returns index 1, not 0, because
	/// the index moves on before the read.
	/// </summary>
	private void nextCycle()
	{
		next ();
		enableBullet (_bulletList[_index].go);
	}

	private void next()
	{
		// With 3 bullets the index goes 0 → 1 → 2 → 0.
		_index = ++_index % bulletList.Count;
	}
	
	private void disableBullet (GameObject go)
	{
		go.SetActive (false);
	}
	
	private void enableBullet (GameObject go)
	{
		go.SetActive (true);
	}
	
	public int getCurrentIndex()
	{
		return _index;
	}

	public void disableAllBullets()
	{
		int size = _bulletList.Count;
		for (int i =0; i< size; i++)
		{
			_bulletList[i].go.transform.localPosition = bulletPosition;
			disableBullet(_bulletList[i].go);
		}
	}
	
	public void clear()
	{
		bulletList = null;
	}
	
	public void setPostions()
	{
		int size = _bulletList != null ? _bulletList.Count : 0;
		for (int i =0; i< size; i++)
		{
			_bulletList[i].go.transform.localPosition = bulletPosition;
			disableBullet(_bulletList[i].go);
		}
	}
}
