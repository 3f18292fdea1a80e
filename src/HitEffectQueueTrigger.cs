/*
 * Activates pooled hit effects in rotation. Each trigger takes the list's first object, detaches
 * it and positions it at the hit point, and gives it the target, duration and static flag. It then
 * moves the object to the end of the list, so the next call picks a different one. HitEffectData
 * bundles the same arguments so that a MonoTimer added to a host object can replay the trigger
 * after timeGap seconds.
 */
using UnityEngine;
using System.Collections.Generic;

public class HitEffectQueueTrigger{

		public void triggerEffectsByList(List<GameObject> hitEffectList, float initialDuration, float timeGap, Vector3 hitPos, Transform target, bool isStatic, int index = 0){
				// index only gates the call: the effect used is always element 0, and an index at
				// or past Count does nothing, which includes any call on an empty list.
				if (index < hitEffectList.Count) {
						GameObject hitEffect = hitEffectList[0];
						HitEffectVC effectVC = hitEffect.GetComponent<HitEffectVC>();				
						effectVC.c_transform.parent = null;
						effectVC.c_transform.position = hitPos;
						hitEffect.SetActive(true);		
						effectVC.render_hit.enabled = true;
						effectVC.isStatic = isStatic;
						effectVC.targetPos = hitPos;						
						if (!isStatic) {
								effectVC.setRandomOffset();
						}
						effectVC.isEnabled = true;				
						effectVC.target = target;
						effectVC.duration = initialDuration;
						hitEffectList.Remove(hitEffect);						
						hitEffectList.Add(hitEffect);

				}
		}

	HitEffectData setHitEffectData(GameObject go, List<GameObject> hitEffectList, float initialDuration, float timeGap, Vector3 hitPos, Transform target, bool isStatic, int index = 0){

		HitEffectData temp = new HitEffectData();
		temp.timerGo = go;
		temp.goList = hitEffectList;
		temp.hitPos = hitPos;
		temp.index = index;
		temp.isStatic = isStatic;
		temp.target = target;
		temp.timeGap = timeGap;
		temp.initialDuration = initialDuration;

		return temp;
	}

	void startTimer( HitEffectData hitEffectData )
	{
		// A HitEffectData gets at most one timer; later calls return early while self_timer is
		// set.
		if( hitEffectData.self_timer != null )
		{
			return;
		}

		MonoTimer delayTimer = hitEffectData.timerGo.AddComponent<MonoTimer>();
		delayTimer.signalObject = hitEffectData;
		delayTimer.setTimer(hitEffectData.timeGap);
		delayTimer.isEnabled = true;
		hitEffectData.self_timer = delayTimer;
		delayTimer.timeSignal.add(onTimerDone);
	}

	void onTimerDone( object obj )
	{
		HitEffectData hitDcD = (HitEffectData) obj;
		triggerEffectsByList(hitDcD.goList, hitDcD.initialDuration, hitDcD.timeGap, hitDcD.hitPos, hitDcD.target, hitDcD.isStatic, hitDcD.index);
	}

	void OnDisable(){
		UnityEngine.Debug.Log ("was i deleted");
	}
}

public class HitEffectData{
	public GameObject timerGo;
	public List<GameObject> goList;
	public float initialDuration;
	public float timeGap;
	public Vector3 hitPos;
	public Transform target;
    public bool isStatic;
	public int index;
	public MonoTimer self_timer;
}
