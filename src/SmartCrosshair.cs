/*
 * Drives a world-space reticle for one player. Initialize spawns the crosshair prefab, finds its
 * corner pieces and target circle, hides it and adds a two-point line. startCrosshair then shows
 * the reticle on the player and starts an opening animation. OnUpdate advances whichever animation
 * flag is set and spins the reticle. setTarget is called with a target to lock on, or without one
 * to release. All animations share the time field, which zoom turns into corner scale and spacing.
 */
using UnityEngine;

public class SmartCrosshair {
	#region GLOBALS
	GameObject _crosshairPrefab;
	GameObject _crosshair;
	GameObject _fireRay;
	GameObject _player;
	GameObject _leftTop;
	GameObject _rightTop;
	GameObject _leftBottom;
	GameObject _rightBottom;
	
	Vector3 _centerPos = new Vector3();
	
	bool was_out_target = true;
	/// <summary>
	/// Never assigned, so it stays 0 and is the z used for every corner scale and position.
	/// </summary>
	float f0;

	const float SCALE_X = 4f;
	const float SCALE_Y = 4f;
	const float POS_X = 10f;
	const float POS_Y = 10f;

	bool zoomIn = false;
	bool zoomOut = false;

	float time;
	bool start_crosshair = false;

	float xscale;
	float yscale;
	float xpos;
	float ypos;

	LineRenderer target_line;

	Vector3 adjust_player_position;
	Vector3 adjust_enemy_position;

	GameObject target_circle;
	
	float rotation_speed = 0.0f;
	
	bool _isEnabled = true;

	public SmartCrosshair(){

	}

	#endregion

	#region INITIALIZE
	/// <summary>
	/// _player is set only when it is empty, so a later call keeps the first player, yet each call
	/// still loads and spawns another crosshair. It must run before the other methods, because they
	/// all use the objects it creates.
	/// </summary>
	public void Initialize(GameObject player){
		if (_player == null)
		{
			_player = player;
		}

		loadResource();
		Init();
	}
	#endregion

	#region UPDATE
	/// <summary>
	/// NGUI crosshair
	/// </summary>
	public void OnUpdate(){
		if (_isEnabled)
		{
			updateCrosshair();
		}
	}
	
	/// <summary>
	/// NGUI Smart crosshair 
	/// </summary>
	public void updateCrosshair()
	{
		if(zoomIn){
			// At 3 per second the clock covers 0 to 1 in about a third of a second. It is not
			// reset when zoomIn starts, so it continues from wherever zoomOut left it.
			time += Time.deltaTime * 3f;
			
			if(time > 1f){
				zoomIn = false;
				time = 1f;
			}
		}
		
		if(zoomOut){
			time -= Time.deltaTime * 3f;
			if(time < 0f){
				zoomOut = false;
				time = 0f;
			}
		}
		
		if(start_crosshair){
			time += Time.deltaTime * 3f;
			
			// The opening animation runs the clock up to 1.5, but Mathf.Lerp clamps t at 1. The
			// corners therefore arrive after about a third of a second and hold there for the
			// rest.
			if(time > 1.5){
				start_crosshair = false;
				time = 0f;
			}
		}
		
		if(zoomIn || zoomOut || start_crosshair){
			zoom(time);
		}
		
		if(_crosshair.transform != null){
			// Adds one degree about local z each frame, so the spin speed follows the frame rate.
			Vector3 g = _crosshair.transform.localRotation.eulerAngles;
			g += Vector3.forward;
			_crosshair.transform.localRotation = Quaternion.Euler(g);
		}
	}
	#endregion

	#region INTERNAL METHODS
	/// <summary>
	/// Loads the resources.
	/// </summary>
	private void loadResource(){
		_crosshairPrefab = Resources.Load("Prefabs/Characters/Crosshair") as GameObject;
		_crosshair = GameObject.Instantiate(_crosshairPrefab) as GameObject;
		_fireRay = _player.transform.FindChild("FiringRayCastSource").gameObject;
	}

	/// <summary>
	/// Inits the NGUI elements in the crosshair class
	/// </summary>
	private void Init(){
		_centerPos.Set(0f, 20f, 50f);
		// The prefab must have direct children named LeftTop, RightTop, LeftBottom, RightBottom
		// and target.
		_leftTop = _crosshair.transform.FindChild("LeftTop").gameObject;
		_rightTop = _crosshair.transform.FindChild("RightTop").gameObject;
		_leftBottom = _crosshair.transform.FindChild("LeftBottom").gameObject;
		_rightBottom = _crosshair.transform.FindChild("RightBottom").gameObject;
		
		_leftTop.SetActive(false);
		_rightTop.SetActive(false);
		_leftBottom.SetActive(false);
		_rightBottom.SetActive(false);
		
		target_circle = _crosshair.transform.FindChild("target").gameObject;
		target_circle.SetActive(false);
		
		
		setActive(false);
		
		adjust_player_position = new Vector3(0, 15F,0);
		
		adjust_enemy_position = new Vector3(0,23f,-5f);

		target_line = _crosshair.AddComponent<LineRenderer>();
		target_line.SetVertexCount(2);
		target_line.enabled = true;
		target_line.SetWidth(0.3f, 0.3f);
		target_line.renderer.sharedMaterial = Resources.Load("Prefabs/Hit/Materials/bloodorb 02") as Material;
	}

	/// <summary>
	/// Sets the scale.
	/// </summary>
	/// <param name="x">The x coordinate.</param>
	/// <param name="y">The y coordinate.</param>
	private void setScale(float x, float y){
		Vector3 aspect = new Vector3(x, y, f0);
		_leftTop.transform.localScale = aspect;
		_rightTop.transform.localScale = aspect;
		_leftBottom.transform.localScale = aspect;
		_rightBottom.transform.localScale = aspect;
	}

	/// <summary>
	/// Sets the position.
	/// </summary>
	/// <param name="x">The x coordinate.</param>
	/// <param name="y">The y coordinate.</param>
	private void setPosition(float x, float y){
		// Corners mirror around the centre: for x = y = 10, LeftTop sits at (-10, 10) and
		// RightBottom at (10, -10).
		_leftTop.transform.localPosition = position(-x, y, f0);
		_rightTop.transform.localPosition = position(x, y, f0);
		_leftBottom.transform.localPosition = position(-x, -y, f0);
		_rightBottom.transform.localPosition = position(x, -y, f0);
	}

	/// <summary>
	/// returns a point based on x,y,z value
	/// </summary>
	/// <returns>The position.</returns>
	/// <param name="x">The x coordinate.</param>
	/// <param name="y">The y coordinate.</param>
	/// <param name="z">The z coordinate.</param>
	private Vector3 position(float x, float y, float z){
		Vector3 p = new Vector3(x, y, z);
		return p;
	}
	#endregion

	#region PUBLIC METHODS
	/// <summary>
	/// Sets the crosshair target.
	/// </summary>
	/// <param name="target">The target gameobject</param>
	/// <param name="setTarget">If true, set target</param>
	public void setTarget(GameObject target, bool setTarget){
		if(setTarget){
			// Parenting to the target makes the reticle follow it. The target position copied into
			// pos is fully overwritten, so the local offset is always (0, 23, -20).
			_crosshair.transform.parent = target.transform;
			float distance = Vector3.Distance(target.transform.position, _player.transform.position);

			Vector3 pos = target.transform.position;
			pos.z = -20F;
			pos.x = 0F;
			pos.y = 23F;

			_crosshair.transform.localPosition = pos;
			target_line.SetPosition(0, _player.transform.position + adjust_player_position);
			target_line.SetPosition(1, target.transform.position + adjust_enemy_position);
			
			// Recomputed on every call with a random jitter of up to 1.2 units, so repeated calls
			// make the circle shake around the target.
			target_circle.transform.position = target.transform.position + adjust_enemy_position + Random.insideUnitSphere * 1.2f;
			
			// Only the first call after a release resets the rotation and starts zoomIn; later
			// calls just refresh positions.
			if(was_out_target){
				rotation_speed = 10F;
				target_line.enabled = true;
				target_circle.SetActive(true);			
				
				_crosshair.transform.localRotation = Quaternion.Euler(Vector3.zero);
				was_out_target = false;
				zoomIn = true;
				zoomOut = false;
			}
		}else{
			_crosshair.transform.parent = _player.transform;
			
			target_line.SetPosition(0, _player.transform.position + adjust_player_position);
			// While released, the line ends at the circle's last locked position, because this
			// branch does not move the circle.
			target_line.SetPosition(1, target_circle.transform.position);
			
			if(!was_out_target){
				rotation_speed = 2F;
				target_circle.SetActive(true);
				target_line.enabled = true;
				was_out_target = true;
				zoomOut = true;
				zoomIn = false;
				// On release the reticle returns to _centerPos, which is (0, 20, 50) local to the
				// player, and zoomOut begins.
				_crosshair.transform.localPosition = _centerPos;
				_crosshair.transform.localRotation = Quaternion.Euler(Vector3.zero);
			}
		}
	}
	#endregion

	#region sets the crosshair viability
	/// <summary>
	/// Sets the NGUI crosshair viability
	/// </summary>
	/// <param name="isActive">if set to <c>true</c> is active.</param>
	public void setActive(bool isActive){
		_crosshair.gameObject.SetActive(isActive);
	}

	/// <summary>
	/// Start the crosshair on level load
	/// </summary>
	public void startCrosshair(){
		start_crosshair = true;
		
		setActive(true);
		setPosition(40f, 40f);
		setScale(4f, 4f);
		
		target_circle.SetActive(true);			
		
		_crosshair.transform.parent = _player.transform;
		_crosshair.transform.localPosition = _centerPos;
		_crosshair.transform.localRotation = Quaternion.Euler(Vector3.zero);
	}
	#endregion

	#region INTERPOLATION METHODS
	/// <summary>
	/// Interpolates the crosshair scale and position
	/// </summary>
	/// <param name="t">Time iteration</param>
	private void zoom(float t){
		if(zoomIn){
			xscale = Mathf.Lerp(4f, 2f, t);
			yscale = Mathf.Lerp(4f, 2f, t);
			xpos = Mathf.Lerp(10f, 9f, t);
			ypos = Mathf.Lerp(10f, 9f, t);
		}
		
		// As the clock falls from 1 to 0, scale goes from 1 up to 4 and spacing from 1 up to 10.
		// At t = 0.5 that gives 2.5 and 5.5.
		if(zoomOut){
			xscale = Mathf.Lerp(4f, 1f, t);
			yscale = Mathf.Lerp(4f, 1f, t);
			xpos = Mathf.Lerp(10f, 1f, t);
			ypos = Mathf.Lerp(10f, 1f, t);
		}
		
		if(start_crosshair){
			xscale = Mathf.Lerp(4f, 4f, t);
			yscale = Mathf.Lerp(4f, 4f, t);
			xpos = Mathf.Lerp(40f, POS_X, t);
			ypos = Mathf.Lerp(40f, POS_Y, t);
		}
		
		setScale(xscale, yscale);
		setPosition(xpos, ypos);
	}
	#endregion
}
