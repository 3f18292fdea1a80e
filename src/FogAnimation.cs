/*
 * Scrolls the main texture of this object's renderer while isEnabled is set, moving its offset in
 * dirType at speed units per second of frame time.
 */
using UnityEngine;

public class FogAnimation : MonoBehaviour {
	
	Vector2 _offset;

	public DirectionType dirType = DirectionType.Left;
	public bool isEnabled = true;
	public float speed = 5f;
	
	void Start() {
		_offset = Vector2.zero;
		UITiledSprite _sp = gameObject.GetComponent<UITiledSprite>();
	}
	
	void Update() {
		if (isEnabled == true) {
			
			// The offset advances before it is applied, so movement shows from the first frame.
			// For example, speed 5 at 0.02 seconds per frame moves 0.1 per frame.
			setDirectionSpeed();
		
			renderer.material.SetTextureOffset ("_MainTex", _offset);
		}
	}


	void setDirectionSpeed() {
		// 	Directions and adjust for speed
		float _value = Time.deltaTime * speed;	//	value to be added to offset, so that movement will be synced
												//  to speed and deltaTime
		
		//  adjust offset according to direction
		switch (dirType) {
    		case DirectionType.Left : 
    			_offset.x -= _value;
				break;
			case DirectionType.Right : 
    			_offset.x += _value; 
				break;
			case DirectionType.Up    : 
    			_offset.y += _value; 
				break;
			case DirectionType.Down  : 
    			_offset.y -= _value; 
				break;
		}
	}
}
