/*
 * Positions and animates the camera for scripted moments. Initialize() wraps the camera's
 * Animation in an AnimationController and finds CameraAnimation, so it must run before any Play
 * method or isElapsed. Each Play method moves a placeholder to an offset from a character and
 * snaps the camera there. It then parents the camera to the placeholder and plays a clip once.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {
	
	private AnimationController _ac;
	private GameObject _placeHolder;
	
	private CameraAnimation camera_animation;

	public void Initialize ()
	{
		_ac = new AnimationController();
		_ac.gameObject = gameObject;
		
		camera_animation = gameObject.GetComponent<CameraAnimation>();
	}

	public void Initialize (GameObject _player)
	{
		// Aims at the same point 470 units ahead of the player that the intro sweep starts from.
		Vector3 pos = new Vector3(0, _player.transform.position.y, _player.transform.position.z + 470);

		gameObject.transform.LookAt(pos);
	}

	public void PlayIntroAnimation(UILabel label)
	{
		camera_animation.CameraIntroAnimation(label);
	}

	public void PlayRedAnimation(string animStr, GameObject _player)
	{		
		float player_z = _player.transform.position.z;
		float player_y = _player.transform.position.y;
		float player_x = _player.transform.position.x;
				
		Vector3 place_holder_pos = new Vector3(player_x, player_y + 30f, player_z - 70);
		_placeHolder.transform.position = place_holder_pos;
		
		gameObject.transform.position = _placeHolder.transform.position;
		
		// Parenting makes the camera move with the placeholder.
		gameObject.transform.parent = _placeHolder.transform;
		
		_ac.setWrapMode (WrapMode.Once);
		_ac.setAnimation(animStr);
	}
	
	public void PlayWolfAnimation(string animStr, GameObject _player)
	{
		float player_z = _player.transform.position.z;
		float player_y = _player.transform.position.y;
		float player_x = _player.transform.position.x;
				
		Vector3 place_holder_pos = new Vector3(player_x, player_y + 30f, player_z - 90);
		_placeHolder.transform.position = place_holder_pos;
		
		gameObject.transform.position = _placeHolder.transform.position;
		
		gameObject.transform.parent = _placeHolder.transform;
		
		_ac.setWrapMode (WrapMode.Once);
		_ac.setAnimation(animStr);
	}
	
	public void PlayRedEndAnimation(string animStr, GameObject enemy, GameObject player, PlayerController pController)
	{
		float enemy_z = enemy.transform.position.z;
		float enemy_y = enemy.transform.position.y;
		float enemy_x = enemy.transform.position.x;
				
		Vector3 place_holder_pos = new Vector3(enemy_x, enemy_y + 30f, enemy_z - 70f);
		_placeHolder.transform.position = place_holder_pos;
		
		gameObject.transform.position = _placeHolder.transform.position;
		
		gameObject.transform.parent = _placeHolder.transform;
		
		// Steps the player back 3 units, then eases it 4.5 units forward over 4 s, a net 1.5
		// forward.
		player.transform.position = new Vector3(player.transform.position.x, player.transform.position.y, player.transform.position.z -3);
				
		Vector3 next_pos = new Vector3(player.transform.position.x, player.transform.position.y, player.transform.position.z + 4.5f);
                
		iTween.MoveTo(player, iTween.Hash("position", next_pos, "time", 4.0f, "easetype", iTween.EaseType.easeOutExpo));
		
		pController.setDeath(DeathType.DeathStopped);
		
		_ac.setWrapMode (WrapMode.Once);
		_ac.setAnimation(animStr);
	}
	
	/// <summary>
	/// True once the clip's time reaches its length minus delay. With length 3 and delay 0.5 it
	/// turns true from 2.5 s.
	/// </summary>
	public bool isElapsed(string animStr, float delay)
	{
		return _ac.anim[animStr].time >= _ac.anim[animStr].length - delay;
	}

}
