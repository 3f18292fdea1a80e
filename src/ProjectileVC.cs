/*
 * Moves a fired bullet straight ahead each frame while start is true, casts one ray on the first
 * such frame to decide hit or miss, and hides the bullet again afterwards. weaponData and bvc must
 * be set before Start; reset readies it for the next shot.
 */
using UnityEngine;

public class ProjectileVC : MonoBehaviour {

	public PlayerWeaponDC weaponData;
	public string lookAtName;
	public Vector2 targetOffset;
	public Transform bulletHolder;
	public Vector3 holderPos;
	public GameObject target;
	public float speed; //bullet speed
	public float totalDistance;
	public float distanceTraveled;
	public bool start;
	public HitEffectType hitType;

	public BulletVC bvc;

	public HitData hitData;

	private Transform c_transform;
	private float _rayLength = 10;
	private int _finalLM;
	private bool once_only = true;

	void Start ()
	{
		c_transform = transform;
		setLayerMask();
		setOptionalTrailLength();
	}

	// Update is called once per frame
	void Update ()
	{
		if(start == true)
		{
			// Distance for this frame: speed 100 and a 0.02 s frame give 2 units; once the sum
			// passes 1500 the bullet is hidden.
			totalDistance = speed * Time.deltaTime;
			distanceTraveled += totalDistance;
			c_transform.Translate(0,0, totalDistance, Space.Self);

			if(distanceTraveled > 1500)
			{
				resetBullets();
			}

			// Only the first moving frame after reset casts, so the result is fixed at that point.
			if(once_only)
			{
				updateRayCast();
				once_only = false;
			}
		}
	}

	public void reset()
	{
		once_only = true;
		speed = 0;
		totalDistance = 0;
		distanceTraveled = 0;
		start = false;
	}

	private void setOptionalTrailLength(){
		if (weaponData.gunType == GunType.Shotgun){
			bvc.trailLength = 0.9f;
		}
	}

	private void setLayerMask(){
		int whatIsObstacle = 14;
		int whatIsWorld = 15;

		// Layers 14 and 15 give bits 16384 and 32768, so the mask is 49152.
		int finalMask0 = 1 << whatIsObstacle;
		int finalMask1 = 1 << whatIsWorld;
		_finalLM = finalMask0 | finalMask1; //combine bitmask
	}

	private void updateRayCast()
	{
		bool flag = false;
		RaycastHit hit;
		if (this != null){
			//check if projectile collided with the wall or enemy
			if (Physics.Raycast(c_transform.position, c_transform.forward, out hit, 1500, _finalLM)) {
				Debug.Log(  "Layer Hit: " + hit.transform.name);
				int hitLayer = hit.collider.gameObject.layer;
				Transform tr = hit.transform;
				
				if (hitLayer == 15){ //15 world // 14 enemy
					PlayerSignals.missEffectSignal.dispatch(hit.point,tr);
				}
				else if (hitLayer == 14 && hitType == HitEffectType.Hit){
					
					if(weaponData.weaponType == WeaponType.Knife)
					{
						static_audiomanager.getInstance.play_sfx_delayed(AudioReference.getInstance.getSFXClip(SFXType.SFX_Knife_Hit),0.10f);
					}
					
					//enemy layer
					PlayerSignals.hitEffectSignal.dispatch( hitData ,hit.point, tr);
				}
				
				flag = true;
			}
			
			if(flag){
				// Any hit on either layer hides the bullet 0.15 s later; Invoke finds resetBullets
				// by name.
				Invoke("resetBullets", 0.15f);
			}
		}
	}

	private void setObstacleCollision(ObstacleType type){
		if (type == ObstacleType.Destructible){
			resetBullets();
		}
	}

	private void resetBullets()
	{
		if(this == null)
		{
			return;
		}

		start = false;
		bvc.enabled = false;
		bvc.go.active = false;
		if (bvc.trailRenderer != null){
			bvc.trailRenderer.enabled = false;
		}
		

		// bvc.meshes must be filled before this runs, or the loop throws.
		for(int i = 0;i<bvc.meshes.Length;i++){
			bvc.meshes[i].enabled=false;
		} 
	}
}
