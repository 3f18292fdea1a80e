/*
 * Keeps a fixed ring of blood-drop clones and reuses them in turn. setDropResources needs target
 * set first: it clones the prefab, adds a BloodDropVC to each clone, parks every clone under the
 * main camera and passes preRender by name to static_coroutine. preRender switches each script on,
 * hides its clone and detaches it. dropBlood then moves the next clone in the ring to a hit point
 * and resets its script.
 */
using UnityEngine;
using System.Collections.Generic;

public class BloodDropEmitter {

	public BloodDropEmitter()
	{
	}

	/// <summary>
	/// Parallel lists: entry i of each belongs to the same clone, and dropBlood relies on that
	/// pairing.
	/// </summary>
	List<GameObject> _bloodDropList;
	List<BloodDropVC> _BloodDropVCList;

	/// <summary>
	/// Next ring slot to hand out, starting at 0.
	/// </summary>
	int index;
	public GameObject target;

	public void init()
	{
		
	}

	public void setDropResources(int amount = 5)
	{
		_bloodDropList = new List<GameObject>();
		_BloodDropVCList = new List<BloodDropVC>();
		
		GameObject prefab_ = (GameObject)Resources.Load("Prefabs/Blood/BloodDrop");
		for (int i = 0; i < amount; i++)
		{
			GameObject drop = (GameObject)Object.Instantiate(prefab_,Vector3.zero,Quaternion.identity);
			
			_bloodDropList.Add(drop);
			BloodDropVC script = drop.AddComponent<BloodDropVC>();
			_BloodDropVCList.Add(script);
			script.isEnabled = false;
			script.target = target;
			// target must have a child named BloodDropContainer; if it is missing, reading
			// gameObject from the lookup throws.
			script.container = target.transform.FindChild("BloodDropContainer").gameObject;
			drop.transform.parent = Camera.mainCamera.transform;
			drop.transform.localPosition = Vector3.forward * 100;
		}
		
		// The string must match the preRender method name exactly; renaming one without the other
		// breaks this hand-off.
		static_coroutine.getInstance.DoReflection(this,"preRender",null,0.05f);

		
	}

	public void preRender()
	{
        for (int cList = 0; cList < _bloodDropList.Count; cList++)
        {
            GameObject go = _bloodDropList[cList];
            BloodDropVC goVC = _bloodDropList[cList].GetComponent<BloodDropVC>();
            goVC.isEnabled = true;
            go.SetActive(false);
            go.transform.parent = null;
        }
	}

	public void dropBlood(Vector3 hitPos)
	{
		GameObject bloodDrop= _bloodDropList[index];
		
		bloodDrop.SetActive(true);
		bloodDrop.transform.position = hitPos;
		bloodDrop.transform.rotation = Quaternion.identity;
		BloodDropVC bloodVC = _BloodDropVCList[index];
		bloodVC.isEnabled = true;
		bloodVC.resetData();
		// Wraps the slot: with five drops, index runs 0, 1, 2, 3, 4 and then back to 0, reusing
		// the oldest drop even if it is still showing.
		index = (index + 1) % _bloodDropList.Count;

	}

	private void animateDrop(GameObject go, Vector3 hitPos)
	{
		
	}

	void onDropAnimationDone(object param)
	{
		BloodDropParams bloodDropParams = (BloodDropParams)param;
		Object.DestroyImmediate(bloodDropParams.path);
	}

	private iTweenPath createRandomPath(GameObject go, Vector3 hitPos)
	{
		iTweenPath path = go.AddComponent<iTweenPath>();
		path.pathVisible = false;
		path.pathName = "WolfBloodDrop";
		path.initialName = "WolfBloodDrop";
		path.nodes = new List<Vector3>();
		
		float drop_move = 10.0f;
		
		Vector3 p0 = hitPos;
		float p1_x = Random.Range(hitPos.x - 10, hitPos.x + 10);
		float p1_y = Random.Range(hitPos.y + 5, hitPos.y + 10);
		float direction = Mathf.Sign(p1_x);
		Vector3 p1 = new Vector3(p1_x, p1_y, hitPos.z);
		Vector3 p2 = new Vector3(p1_x * 2, hitPos.y, hitPos.z - drop_move);
		Vector3 p3 = new Vector3(p1_x * 3, 0, hitPos.z - drop_move * 2);
		Vector3 p4 = new Vector3(p1_x*3 + direction* 0.25f, 5, hitPos.z - (drop_move * 2 - 5))	;
		Vector3 p5 = new Vector3(p1_x*3 + direction* 0.25f, 0, hitPos.z - drop_move * 3);
		
		path.nodes.Add(p0);
		path.nodes.Add(p1);
		path.nodes.Add(p2);
		path.nodes.Add(p3);
		path.nodes.Add(p4);
		path.nodes.Add(p5);
		Debug.Log("Path Created");
		return path;
		
	}


	
	
	
}
