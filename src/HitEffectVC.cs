/*
 * Animates one pooled hit effect. While isEnabled, each frame grows its scale from 1 toward
 * sizeGoal over duration seconds. It either follows a moving target plus a random offset or holds
 * a fixed point 20 units back on Z, and when the time is up it deactivates and resets itself.
 * InitMe must have run before Update, since it caches the transform and the renderer of the "hit"
 * child; repeat calls to InitMe are ignored.
 */
using UnityEngine;

public class HitEffectVC : MonoBehaviour
{

		public bool isEnabled;
		public float sizeGoal = 3f;
		public float alphaGoal;
		public float duration = 0.5f;
		public float totalDuration;

		public Transform container;
		public Vector3 vectContainer;
		public Color colorContainer;
		public Color origColor;

		public bool isStatic;
		public Transform target;
		public Vector3 targetPos;
		public Vector3 posContainer;
		public Vector3 offset;
	
		public Renderer render_hit;
	public Transform c_transform;

		private bool initted;

		public void InitMe(){

			if( initted )
			{
				return;
			}
			initted = true;
			vectContainer = Vector3.zero;
			posContainer = Vector3.zero;
			offset = Vector3.zero;
			render_hit = transform.FindChild ("hit").renderer;
			c_transform = transform;
		}

	void Start()
	{
		InitMe ();
	}

    public void setRandomOffset()
    {
			offset.x = Random.Range (-5f, 5f);
		offset.y = Random.Range (-2f, 2f);
		   offset.z = Random.Range(-5f, -7f);
    }
	
// Update is called once per frame
		void Update ()
		{
				if (isEnabled) {
						totalDuration += Time.deltaTime;
						// Lerp clamps, so once ratio passes 1 the scale stays at sizeGoal; for
						// example, 0.25s into a 0.5s duration gives ratio 0.5 and scale 2 when
						// sizeGoal is 3.
						float ratio = totalDuration / duration;

						float goalSize = Mathf.Lerp (1f, sizeGoal, ratio);
						vectContainer.x = goalSize;
						vectContainer.y = goalSize;
						vectContainer.z = goalSize;

						c_transform.localScale = vectContainer;

			if(!isStatic)
			{
        c_transform.position = (target.position) + offset;
			}
			else
			{
				posContainer.x = targetPos.x;
				posContainer.y = targetPos.y;
				posContainer.z = targetPos.z - 20;
				
				c_transform.position = posContainer;
			}
			
			if (totalDuration > duration) {
				setConfig();
						}
				}
		
		}

	void setConfig()
	{
		isEnabled = false;
		gameObject.SetActive(false);
		totalDuration = 0;
		c_transform.localScale = Vector3.zero;
	}
}
