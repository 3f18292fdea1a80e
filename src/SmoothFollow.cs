/*
 * Moves its transform toward a point distance behind and height above target, easing rotation and
 * position by the damping factors. When isShake is set it adds a random shake on top. Nothing runs
 * while target is unset.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
    public Transform target;
    public float height;
    public float distance;
    public float rotationX;
    public float positionDamping;
    public float rotationDamping;

	public bool enable;

	public bool isShake;
	private Transform _transform;
	private Vector3 _position;
	private Quaternion _rotation;
    private float _rotationY;
	private float _rotationZ;
	private float shakeTime;
	private float shake;
	public float shakeAmount = 0.8f;
	public bool with_lerp = true;
	
	void Start()
	{
		_transform = transform;
	}

    void Update()
    {
		if(target)
        {
			if(enable)
			{
				if (target == null)
				   enabled = false;
			
				_rotationY = Mathf.LerpAngle (_transform.eulerAngles.y, target.eulerAngles.y, rotationDamping * Time.deltaTime);
				_rotationZ = Mathf.LerpAngle (_transform.eulerAngles.y - target.eulerAngles.y, target.eulerAngles.z, rotationDamping * Time.deltaTime);
					   
				_rotation = Quaternion.Euler (rotationX, _rotationY, _rotationZ);
					   
				_position = target.position - _rotation * Vector3.forward * distance;
				_position.y = target.position.y + height;
			
				_transform.position = Vector3.Lerp (_transform.position, _position, positionDamping * Time.deltaTime);
			
				_transform.rotation = _rotation;
			}
		
			if(isShake)
			{
				// With following off, the shake centres on where the camera stood on the first
				// shake frame.
				if(!enable && shake == 0f)
					_position = _transform.position;
				// with_lerp grows the shake from 0 to shakeAmount over 1 s. Otherwise it shrinks
				// from shakeAmount to 0 in 0.5 s.
				if(with_lerp){
					shake += Time.deltaTime;		
					_transform.position = _position + Random.insideUnitSphere * Mathf.Lerp (0, shakeAmount, shake);
				}else{
					shake += Time.deltaTime *2;
					_transform.position = _position + Random.insideUnitSphere * Mathf.Lerp (shakeAmount, 0, shake);
				}
			}else{
				shake = 0f;
				shakeTime = 0;
			}
		}
    }
}
