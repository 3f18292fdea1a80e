/*
 * Pools hit-effect objects for wolf hits and environment hits. Prefabs are registered by Resources
 * path. create*HitImages then instantiates amount copies of each prefab layer under a named
 * container and gives each copy an initialized HitEffectVC; 0.05s later, preRender or preRender2
 * deactivates them all. getWolfHit and getEnvHit reuse pooled objects round-robin, with one index
 * per family. Texture paths are grouped into lists in the same way but are kept apart from the
 * pools.
 */
using UnityEngine;
using System.Collections.Generic;

public class HitFactory
{

		int _wolfIndex;
		int _envIndex;
	
		
		List<List<GameObject>> _wolfHitList = new List<List<GameObject>> ();
		List<List<GameObject>> _envHitList = new List<List<GameObject>> ();

		List<GameObject> _wolfPrefabs = new List<GameObject> ();
		List<GameObject> _envPrefabs = new List<GameObject> ();

		List<List<Texture2D>> _wolfTextures = new List<List<Texture2D>> ();
		List<List<Texture2D>> _envTextures = new List<List<Texture2D>> ();

		public HitFactory ()
		{				

		}

		/// <summary>
		/// The pool is built only when layerAmount equals the number of registered wolf prefabs;
		/// otherwise an error is logged and the list stays empty. Each call replaces the list, so
		/// objects made by earlier calls are no longer tracked here.
		/// </summary>
		public void createWolfHitImages (int amount, int layerAmount)
		{
				GameObject container = GameObject.Find ("WolfHitEffectContainer");

				if (container == null) {
						container = new GameObject ();
						container.name = "WolfHitEffectContainer";
				}

				_wolfHitList = new List<List<GameObject>> ();

				if (layerAmount == this._wolfPrefabs.Count) {
						for (int x = 0; x < layerAmount; x++) {
								_wolfHitList.Add (new List<GameObject> ());
								GameObject prefab = _wolfPrefabs [x];
								for (int i = 0; i < amount; i++) {
										GameObject go = (GameObject)GameObject.Instantiate (prefab, Vector3.zero, Quaternion.identity);
										_wolfHitList [x].Add (go);

										go.transform.parent = container.transform;
					
										HitEffectVC vc = go.AddComponent<HitEffectVC> ();
					// InitMe runs now rather than waiting for Start, so the cached transform and
					// renderer exist before the first frame; the later Start call then returns
					// early.
					vc.InitMe();
										vc.isEnabled = false;
										vc.container = container.transform;
								}
						}
				} else {
						Debug.LogError ("Pls populate prefab list first");
				}

		// preRender is looked up by its name string, so renaming that method breaks this delayed
		// call.
		static_coroutine.getInstance.DoReflection(this, "preRender", null, .05f);

		}

	public void preRender(){

		for (int x = 0; x < _wolfHitList.Count; x++) {
			for (int i = 0; i < _wolfHitList[x].Count; i++) {
				_wolfHitList [x] [i].SetActive (false);
			}
		}

	}

		public void addWolfHitPrefab (string strRef)
		{
				// An empty list is replaced with a new one before adding, and a path that loads
				// nothing adds null.
				if (_wolfPrefabs == null || _wolfPrefabs.Count == 0) {
						_wolfPrefabs = new List<GameObject> ();
				}

				_wolfPrefabs.Add ((GameObject)Resources.Load (strRef));
		}

		public void addEnvHitPrefab (string strRef)
		{
				if (_envPrefabs == null || _envPrefabs.Count == 0) {
						_envPrefabs = new List<GameObject> ();
				}
				
				_envPrefabs.Add ((GameObject)Resources.Load (strRef));
		}

		public void createEnvHitImages (int amount, int layerAmount)
		{
				GameObject container = GameObject.Find ("EnvironmentHitEffectContainer");
				
				if (container == null) {
						container = new GameObject ();
						container.name = "EnvironmentHitEffectContainer";
				}
				
				_envHitList = new List<List<GameObject>> ();
				
			if (layerAmount == this._envPrefabs.Count) {
						for (int x = 0; x < layerAmount; x++) {
								_envHitList.Add (new List<GameObject> ());
								GameObject prefab = _envPrefabs [x];
								for (int i = 0; i < amount; i++) {
										GameObject go = (GameObject)GameObject.Instantiate (prefab, Vector3.zero, Quaternion.identity);
										_envHitList [x].Add (go);
										
										go.transform.parent = container.transform;


										HitEffectVC vc = go.AddComponent<HitEffectVC> ();
					vc.InitMe();
										vc.isEnabled = false;
										vc.container = container.transform;
								}
						}
				} else {
						Debug.LogError ("Pls populate prefab list first");
				}
			static_coroutine.getInstance.DoReflection(this, "preRender2", null, .05f);

		}

	public void preRender2(){
		
		for (int x = 0; x < _envHitList.Count; x++) {
			for (int i = 0; i < _envHitList[x].Count; i++) {
				_envHitList [x] [i].SetActive (false);
			}
		}
	}


	/// <summary>
	/// nextIteration starts a new inner list; otherwise the path joins the last inner list, and
	/// with no inner list yet the load is skipped and a message logged. For example, calls (a,
	/// true), (b), (c, true) give [[a, b], [c]].
	/// </summary>
	public void addWolfTextures(string strRef, bool nextIteration = false)
	{
		if (_wolfTextures == null || _wolfTextures.Count == 0)
		{
			_wolfTextures = new List<List<Texture2D>> ();
		}

		if( nextIteration )
		{
			_wolfTextures.Add( new List<Texture2D>());
		}

		if( _wolfTextures.Count > 0 )
		{
			int temp = _wolfTextures.Count - 1;
			_wolfTextures[temp].Add ((Texture2D)Resources.Load (strRef));
		}
		else
		{
			Debug.Log("Add a texture to the list");
		}

	
	}	

	public void addEnvTextures(string strRef, bool nextIteration = false)
	{
		if (_envTextures == null || _envTextures.Count == 0)
		{
			_envTextures = new List<List<Texture2D>> ();
		}
		
		if( nextIteration )
		{
			_envTextures.Add( new List<Texture2D>());
		}
		
		if( _envTextures.Count > 0 )
		{
			int temp = _envTextures.Count - 1;
			_envTextures[temp].Add ((Texture2D)Resources.Load (strRef));
		}
		else
		{
			Debug.Log("Add a texture to the list");
		}		
		
	}

		public List<GameObject> retrieveWolfHitEffects ()
		{
				// Picks a whole layer at random: the int overload of Random.Range excludes its
				// max, so any layer from 0 to Count-1 can come back, and an empty list throws.
				return _wolfHitList [Random.Range (0, _wolfHitList.Count)];
		}

	Texture2D getRandomWolfTexture( int index )
	{
		int temp = Random.Range (0, _wolfTextures[index].Count);
		
		return _wolfTextures [index][temp];
	}
	
	Texture2D getRandomEnvTexture( int index )
	{
		int temp = Random.Range (0, _envTextures[index].Count);
		
		return _envTextures [index][temp];		
	}

		public List<GameObject> retrieveEnvironmentHitEffects ()
		{
				return _envHitList [Random.Range (0, _envHitList.Count)];
		}
		
		public void getWolfHit (Vector3 hitPos, Transform target, int layer)
		{
				Debug.Log (hitPos, target);

				// _wolfIndex is shared by all layers and wraps at the chosen layer's count; for
				// example, with 4 effects per layer, index 3 becomes 0 after this hit.
				GameObject hitEffect = _wolfHitList [layer] [_wolfIndex];
				hitEffect.SetActive (true);
				hitEffect.transform.position = hitPos;
				HitEffectVC effectVC = hitEffect.GetComponent<HitEffectVC> ();

				Debug.Log (effectVC);

				effectVC.target = target;
				effectVC.setRandomOffset ();
				effectVC.isEnabled = true;		
	
				_wolfIndex = (_wolfIndex + 1) % _wolfHitList [layer].Count;
		}

		/// <summary>
		/// Advances the shared index by layer 0's size, passing over one pooled effect without
		/// showing it.
		/// </summary>
		public void setNextWolfHitIndex ()
		{
				if (_wolfHitList.Count > 0) {
						_wolfIndex = (_wolfIndex + 1) % _wolfHitList [0].Count;
				}
		}

		public void setNextEnvHitIndex ()
		{
				if (_envHitList.Count > 0) {
						_envIndex = (_envIndex + 1) % _envHitList [0].Count;
				}				
		}
		
		/// <summary>
		/// Environment hits are marked static, so HitEffectVC holds them at hitPos moved 20 units
		/// on Z instead of following a target.
		/// </summary>
		public void getEnvHit (Vector3 hitPos, int layer)
		{
				GameObject hitEffect = _envHitList [layer] [_envIndex];
				hitEffect.SetActive (true);
				hitEffect.transform.position = hitPos;
				HitEffectVC effectVC = hitEffect.GetComponent<HitEffectVC> ();	
				effectVC.setRandomOffset ();
		effectVC.isStatic = true;
		effectVC.targetPos = hitPos;				
				effectVC.isEnabled = true;			
				_envIndex = (_envIndex + 1) % _envHitList [layer].Count;
		}


}
