/*
 * Runs scripted camera sequences: an intro sweep toward the player that speeds up as it goes, and
 * three end sequences chosen by DeathType. For players with no trophies the intro also shows a
 * WOLF then RED name-card. Each sequence is a set of flags and timers that Update advances every
 * frame, with SmoothFollow switched off and fades done through the Screen panel's alpha.
 * getDataController must be called before the intro, and each end sequence finishes by dispatching
 * playerDeathDoneSignal.
 */
using UnityEngine;

public class CameraAnimation : MonoBehaviour {

	public Transform t_player, t_enemy;
	private SmoothFollow s_follow;
	
	/// <summary>
	/// Each of redStumbleAnim, redStopAnim and wolfKilled selects an end sequence that runs every
	/// frame until it clears its own flag.
	/// </summary>
	private bool redStumbleAnim, redStopAnim ,wolfKilled, shake_anim;
	private float stumble_time;
	
	private GameObject white_bg;
	private UIPanelAlpha ui_alpha;
	
	/// <summary>
	/// Phase flags and timers shared by every sequence: fade to white, cut the camera to a new
	/// spot, then fade back while the camera glides.
	/// </summary>
	private bool is_fade_in, is_fade_out;
	
	private float fade_in_time, fade_out_time;
	
	private Vector3 camera_pos;
	
	private Vector3 player_pos, enemy_pos;
	
	private bool look_at_wolf, look_at_red;
	
	private bool intro_anim;
	
	private Vector3 camera_pos_anim;
	
	private bool enable_lookat;
	
	private float time;
	private float acc;
	
	private FadeAnimation name_anim;
	private PlayerDataController data_controller;
	private GameRunningState get_state;
	private GameRunningMultiState get_state_multi;
	
	private UILabel lbl_name;
	Transform lbl_transform;
	
	Vector3 scale_from, scale_to;
	/// <summary>
	/// once allows one name-card freeze, once_again marks that a freeze window is open, and
	/// once_more re-arms once for the second window.
	/// </summary>
	bool once_again, once_more, once = true;
	float times_scale_value = 1f;
	
	
	public bool paused;

	private bool scale_animation, shake_animatiom;
	private float scale_time;

	void Start () {
		s_follow = GetComponent<SmoothFollow> ();
		
		white_bg = GameObject.Find("Screen");
		ui_alpha = white_bg.GetComponent<UIPanelAlpha>();
		
	}

	void Update () {
				
		if(name_anim != null){
			name_anim.paused = paused;
		}
		
		if(paused) return;
		
		updateCamera();
	}
	
	void updateCamera(){

		
		if(intro_anim)
		{
			playIntroAnim();
		}
		
		if(redStumbleAnim)
		{
			playRedStumbled();
		}
		
		if(wolfKilled)
		{
			playWolfKilled();
		}
		
		if(redStopAnim)
		{
			playRedStopped();
		}
		
	}
	
	/// <summary>
	/// Mathf.Lerp clamps time to 0..1, so alpha holds at max once time passes 1. For example, min
	/// 0, max 1.5 and time 1.2 give 1.5.
	/// </summary>
	void cameraFade(float time, float min, float max)
	{
		ui_alpha.alpha = Mathf.Lerp (min, max, time);
	}
	
	public void getDataController(PlayerDataController datacontroller)
	{
		data_controller = datacontroller;
	}
	
	public void getThisState(GameRunningState state)
	{
		get_state = state;
	}
	
	public void getThisState(GameRunningMultiState state)
	{
		get_state_multi = state;
	}
	
	/// <summary>
	/// Takes the camera from SmoothFollow, aims at a point 470 units ahead of the player and slows
	/// the game to 0.75 speed.
	/// </summary>
	public void CameraIntroAnimation(UILabel label)
	{
		s_follow = GetComponent<SmoothFollow> ();
		s_follow.enable = false;
		intro_anim = true;
		
		lbl_name = label;
		
		lbl_name.text = "WOLF";
		
		camera_pos_anim = new Vector3(0, t_player.position.y, t_player.position.z + 470);
		
		times_scale_value = 0.75f;
		
		// Only players with no trophies get the name-card. It starts at scale 200 and is shrunk to
		// 70 (200 minus 130).
		if(data_controller.getTrophyCount() < 1){
			name_anim = FadeAnimation.setAnimation(false, lbl_name.gameObject, FadeType.FadeOut, 1f, Color.white, this, "FadeOutWolfFinished", null, true, 0f);
		
			lbl_transform = lbl_name.gameObject.transform;
			
			lbl_transform.localScale = new Vector3(200,200,0);
		
			scale_to = new Vector3(lbl_transform.localScale.x - 130, lbl_transform.localScale.y - 130, 0);
			scale_from = new Vector3(lbl_transform.localScale.x, lbl_transform.localScale.y, 0);
		}
		
		lbl_name.color = Color.clear;
		
	}
	
	/// <summary>
	/// s_follow is used directly, so Start must have run first.
	/// </summary>
	public void CameraEndAnimation(DeathType deathType)
	{
		s_follow.enable = false;
		
		switch(deathType)
		{
		case DeathType.DeathStumbled:
			redStumbleAnim = true;
			shake_anim = true;
			break;
		case DeathType.DeathStopped:			
			Debug.Log("DeathStopped");
			redStopAnim = true;
			look_at_wolf = true;
			is_fade_in = true;
			break;
		case DeathType.None:
			wolfKilled = true;
			is_fade_in = true;
			break;
		}
	}
	
	private void playIntroAnim()
	{
		acc += 0.005f;
		
		// Time.deltaTime already shrinks with Time.timeScale, so the clock grows with the square
		// of the speed. It stands still while timeScale is 0 during a freeze.
		time += Time.deltaTime * Time.timeScale * acc;
		
		Vector3 pos = camera_pos_anim;
		
		if (time < 1) {
			
			// pos carries over the previous frame's result, so each frame closes a fraction equal
			// to time of the gap that remains.
			pos.z = Mathf.Lerp (pos.z, t_player.position.z, time);
			
			if(data_controller.getTrophyCount() < 1){
				
				// Freeze windows are 0.15 to 0.30 for WOLF and 0.55 to 1 for RED. The second
				// window also needs once_more, which FadeOutWolfFinished sets.
				if(time > 0.15f && time < 0.30f)
					once_again = true;
				
				if(time > 0.55f && time < 1){
					once_again = true;
					
					if(once_more){
						once = true;
						once_more = false;
					}
				}
			}
			
		} else {
			
			enable_lookat = true;
			
		}
		
		if(data_controller.getTrophyCount() < 1){
			ScaleAnimation();
		}
		
		camera_pos_anim = pos;
		
		gameObject.transform.LookAt (camera_pos_anim);
		
		if(enable_lookat)
			gameObject.transform.LookAt (t_player);
		
		// Once the player is more than 100 units past the camera, SmoothFollow takes over and the
		// clocks and speed reset.
		if(t_player.position.z > gameObject.transform.position.z + 100){
			s_follow.enable = true;
			intro_anim = false;
			enable_lookat = false;
			once_more = false;
			
			time = 0f;
			acc = 0f;
			
			times_scale_value = 1f;
			
			// Players with trophies start the initial timer here. No-trophy players get it from
			// FadeInRedFinished.
			if(data_controller.getTrophyCount() != 0)
			{
				if(Skillz.Active){
					static_coroutine.getInstance.DoReflection(get_state_multi, "InitialTimerStart", null, 0f);
				}else{
					static_coroutine.getInstance.DoReflection(get_state, "InitialTimerStart", null, 0f);
				}
			}
		}
		
		if(data_controller.getTrophyCount() < 1){
			if(once_again){
				// On the first frame of a window the game freezes, the label shows and the scale
				// animation starts. The next frame clears once_again.
				if(once){
					times_scale_value = 0f;
					lbl_name.color = Color.white;
					scale_animation = true;
					once = false;
				}else{
					once_again = false;
				}
			}
		}
		
		Time.timeScale = times_scale_value;
	}
	
	/// <summary>
	/// Time.fixedDeltaTime is not reduced by timeScale, so the label keeps animating while the game
	/// is frozen. scale_time 0 to 1 shrinks the label, then shaking lasts until 4.
	/// </summary>
	void ScaleAnimation(){
		if(scale_animation){
			scale_time += Time.fixedDeltaTime * 8f;
		
			Vector3 new_scale = lbl_transform.localScale;
		
			if(scale_time < 1f){
				new_scale.x = Mathf.Lerp(scale_from.x, scale_to.x, scale_time);
				new_scale.y = Mathf.Lerp(scale_from.y, scale_to.y, scale_time);
				lbl_transform.localScale = new_scale;
			}else{
				ShakeAnimation();
			}
		}
	}
	
	/// <summary>
	/// Moves the label by a random offset of up to 4 units each frame, adding up, until scale_time
	/// reaches 4. It then restarts the name-card fade, whose callback continues the sequence.
	/// </summary>
	void ShakeAnimation(){
		if(scale_time < 4){
			lbl_transform.localPosition = lbl_transform.localPosition + (Random.insideUnitSphere * 4f);
		}else{
			scale_time = 0;
			scale_animation = false;
			
			name_anim.StartAnimation(true);
		}
	}
	
	/// <summary>
	/// Callback of the first fade. It restores 0.75 speed, re-arms the second freeze and runs a 0.5
	/// fade that ends in FadeOutFinished.
	/// </summary>
	public void FadeOutWolfFinished()
	{
		times_scale_value = 0.75f;
			
		lbl_name.color = Color.white;
	
		once_more = true;
		
		name_anim.setValues(FadeType.FadeOut, 0.5f);
		name_anim.addCallBack(this, "FadeOutFinished", null, false);
		name_anim.StartAnimation();
	
	}
	
	/// <summary>
	/// Queues FadeInRedFinished without starting the fade. ShakeAnimation starts it after the
	/// second freeze.
	/// </summary>
	public void FadeOutFinished()
	{
		lbl_name.text = "RED";
		
		name_anim.setValues(FadeType.FadeOut, 0.5f);
		name_anim.addCallBack(this, "FadeInRedFinished", null, false);
	}
	
	public void FadeInRedFinished()
	{
		times_scale_value = 0.75f;
		
		lbl_name.color = Color.white;
		
		name_anim.setValues(FadeType.FadeOut, 0.5f);
		
		if(Skillz.Active){
			name_anim.addCallBack(get_state_multi, "InitialTimerStart", null, false);
		}else{
			name_anim.addCallBack(get_state, "InitialTimerStart", null, false);
		}
		
		name_anim.StartAnimation ();
	}
	
	private void playWolfKilled()
	{
		if(is_fade_in)
		{
			fade_in_time += Time.deltaTime * 2f;
			
			// fade_in_time grows by 2 per second. Alpha reaches 1.5 at 0.5 s and holds until the
			// cut at 0.75 s.
			if(fade_in_time < 1.5f)
			{
				cameraFade(fade_in_time, 0f, 1.5f);
			}else{
				
				camera_pos = transform.position;
				camera_pos.x = t_enemy.position.x + 20;
				camera_pos.y = 60;
				camera_pos.z = t_enemy.position.z + 80;
				
				transform.position = camera_pos;
				
				enemy_pos = t_enemy.position;
				enemy_pos.y = t_enemy.position.y;
				enemy_pos.z = t_enemy.position.z + 10;
				enemy_pos.x = t_enemy.position.x;
				
				is_fade_in = false;
				is_fade_out = true;
				fade_in_time = 0f;
			}
		}
		
		if(is_fade_out)
		{
			fade_out_time += Time.deltaTime * 2f;
			
			if(fade_out_time < 1.5f)
			{
				cameraFade(fade_out_time, 1.5f, 0f);
			}
			
			// This phase runs until fade_out_time reaches 6, which takes 3 s. The lerp fraction
			// stops at 0.5, so the camera ends offset by (-45, -15, +10) from the cut point.
			float new_delay_time = fade_out_time/12;
			
			if(new_delay_time < 0.5f)
			{	
				transform.LookAt(t_enemy.transform);
			
				Vector3 position = transform.position;
				position.x = Mathf.Lerp(camera_pos.x, camera_pos.x -90, new_delay_time);
				position.y = Mathf.Lerp(camera_pos.y, camera_pos.y -30, new_delay_time);
				position.z = Mathf.Lerp(camera_pos.z, camera_pos.z +20, new_delay_time);
				
				transform.position = position;
			}else{
				
				fade_out_time = 0f;
				is_fade_out = false;
								
				wolfKilled = false;
				PlayerSignals.playerDeathDoneSignal.dispatch(DeathType.None);
			}
		}
	}
	
	/// <summary>
	/// Shakes the camera hard for 0.1 s, restores SmoothFollow's default shake settings, then
	/// fades, cuts beside the player and glides.
	/// </summary>
	private void playRedStumbled()
	{
		if(shake_anim)
		{
			s_follow.isShake = true;
			s_follow.shakeAmount = 10f;
			s_follow.with_lerp = false;
			
			stumble_time += Time.deltaTime;
			
			if(stumble_time > 0.1f)
			{
				s_follow.isShake = false;
				s_follow.shakeAmount = 0.8f;
				s_follow.with_lerp = true;
				
				shake_anim = false;
				stumble_time = 0f;
			
				is_fade_in = true;
			}
		}
		
		
		if(is_fade_in)
		{
			fade_in_time += Time.deltaTime * 2f;
			
			if(fade_in_time < 1f)
			{
				cameraFade(fade_in_time, 0.0f, 1f);
			}else{
				
				camera_pos = transform.position;
				camera_pos.x = t_player.position.x - 20;
				camera_pos.y = 30;
				camera_pos.z = t_player.position.z + 25;
				
				transform.position = camera_pos;
				
				is_fade_in = false;
				is_fade_out = true;
				fade_in_time = 0f;
			}
		}
		
		if(is_fade_out)
		{
			fade_out_time += Time.deltaTime * 2f;
			
			if(fade_out_time < 1f)
			{
				cameraFade(fade_out_time, 1f, 0f);
			}
			
			// Runs for 2.5 s and ends offset by (+5, +2.5, +15), half of the lerp targets.
			float new_delay_time = fade_out_time/10;
			
			if(new_delay_time < 0.5f)
			{	
				transform.LookAt(t_player.transform);
				Vector3 position = transform.position;
				position.x = Mathf.Lerp(camera_pos.x, camera_pos.x + 10, new_delay_time);
				position.y = Mathf.Lerp(camera_pos.y, camera_pos.y + 5, new_delay_time);
				position.z = Mathf.Lerp(camera_pos.z, camera_pos.z + 30, new_delay_time);
				
				transform.position = position;
			}else{
				fade_out_time = 0f;
				is_fade_out = false;
				
				redStumbleAnim = false;
				PlayerSignals.playerDeathDoneSignal.dispatch(DeathType.DeathStumbled);
			}
		}
	}
	
	/// <summary>
	/// The flags are checked in order, so lookAtRed starts in the same frame that lookAtWolf hands
	/// over.
	/// </summary>
	private void playRedStopped()
	{		
		if(look_at_wolf)
		{
			lookAtWolf();
		}
		
		if(look_at_red)
		{
			lookAtRed();
		}
	}
	
	private void lookAtWolf()
	{
		if(is_fade_in)
		{
			fade_in_time += Time.deltaTime * 2f;
			
			if(fade_in_time < 0)
			{
				cameraFade(fade_in_time, 0.0f, 0f);
			}else{
				
				camera_pos = transform.position;
				camera_pos.x = t_enemy.position.x - 30;
				camera_pos.y = 30;
				camera_pos.z = t_enemy.position.z - 80;
				
				transform.position = camera_pos;
				
				enemy_pos = t_enemy.position;
				enemy_pos.y = t_enemy.position.y + 10f;
				enemy_pos.z = t_enemy.position.z;
				enemy_pos.x = t_enemy.position.x;
				
				is_fade_in = false;
				is_fade_out = true;
				fade_in_time = 0f;
			}
		}
		
		if(is_fade_out)
		{
			fade_out_time += Time.deltaTime * 2f;
			
			if(fade_out_time < 1f)
			{
				cameraFade(fade_out_time, 1f, 0f);
			}
			
			// The glide ends at fraction 0.25, after 1.25 s, having moved the camera by (+7.5, 0,
			// +10).
			float new_delay_time = fade_out_time/10;
			
			if(new_delay_time < 0.25f)
			{	
				transform.LookAt(enemy_pos);
				Vector3 position = transform.position;
				position.x = Mathf.Lerp(camera_pos.x, camera_pos.x + 30, new_delay_time);
				position.z = Mathf.Lerp(camera_pos.z, camera_pos.z + 40, new_delay_time);
				
				transform.position = position;
			}else{
				fade_out_time = 0f;
				is_fade_out = false;
				is_fade_in = true;
				
				look_at_red = true;
				look_at_wolf = false;
			}
		}
	}
	
	/// <summary>
	/// Fades, cuts 40 units ahead of the player along z aiming 10 units above it, and glides 2.5 s
	/// to an offset of (+5, +2.5, -15).
	/// </summary>
	private void lookAtRed()
	{
		if(is_fade_in)
		{
			fade_in_time += Time.deltaTime * 2f;
			
			if(fade_in_time < 0.75f)
			{
				cameraFade(fade_in_time, 0.0f, 0.75f);
			}else{
				
				camera_pos = transform.position;
				camera_pos.x = t_player.position.x;
				camera_pos.y = 30;
				camera_pos.z = t_player.position.z + 40;
				
				transform.position = camera_pos;
				
				player_pos = t_player.position;
				player_pos.y = t_player.position.y + 10f;
				player_pos.x = t_player.position.x;
				player_pos.z = t_player.position.z;
				
				is_fade_in = false;
				is_fade_out = true;
				fade_in_time = 0f;
			}
		}
		
		if(is_fade_out)
		{
			fade_out_time += Time.deltaTime * 2f;
			
			if(fade_out_time < 1f)
			{
				cameraFade(fade_out_time, 1f, 0f);
			}
			
			float new_delay_time = fade_out_time/10;
			
			if(new_delay_time < 0.5f)
			{	
				Debug.Log("Delay = "+new_delay_time);
				transform.LookAt(player_pos);
				Vector3 position = transform.position;
				position.x = Mathf.Lerp(camera_pos.x, camera_pos.x + 10, new_delay_time);
				position.y = Mathf.Lerp(camera_pos.y, camera_pos.y + 5, new_delay_time);
				position.z = Mathf.Lerp(camera_pos.z, camera_pos.z - 30, new_delay_time);
				
				transform.position = position;
			}else{
				fade_out_time = 0f;
				is_fade_out = false;
				
				look_at_red = false;
				redStopAnim = false;
								
				PlayerSignals.playerDeathDoneSignal.dispatch(DeathType.DeathStopped);
			}
		}
	}
	
	/// <summary>
	/// Returns b + c·sin(t/d·π/2). t = 0 gives b, and t = d gives b + c.
	/// </summary>
	public float SineEaseInOut(float t, float b, float c, float d)
	{
	  return c * Mathf.Sin(t/d * (Mathf.PI/2)) + b;
	}
}
