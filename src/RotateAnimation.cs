/*
 * Spins this object around z, once or repeatedly. After setValues and StartAnimation, each frame
 * sets the angle to elapsed seconds times _rotateTo. At animationTime the angle jumps to
 * _rotateFrom, the timer resets, and _isRepeating decides whether the spin continues.
 */
using UnityEngine;

public class RotateAnimation : MonoBehaviour {
	public Transform target;
	
	public float animationTime = 1f;
	
	public bool _isRepeating;
	
	float _rotateFrom;	
	float _rotateTo;
	
	bool _isAnimating;
	bool _isInitialized;
	
	float _timeAnimating;

	void Start() {
		Initialize();
	}
	
	public void Initialize() {
		if(_isInitialized == false){
			_isInitialized = true;
			target = transform;
		}
	}
	
	public void setValues(float rotateFrom , float rotateTo , float time) {
		_rotateFrom = rotateFrom;
		_rotateTo = rotateTo;
		
		animationTime = time;
	}
	
	public void StartAnimation(bool repeat) {
		_isAnimating = true;
		_isRepeating = repeat;
	}
	
	public void StopAnimation() {
		_isAnimating = false;
		// _timeAnimating is not reset here, so a later start continues from the elapsed point.
		target.localRotation = Quaternion.identity;
	}
	
	void Update() {
		if (_isAnimating) {
			_timeAnimating += Time.deltaTime;
			Vector3 temp = Vector3.zero;
			if (_timeAnimating < animationTime) {
				temp.z = _timeAnimating * _rotateTo;	
			}
            else {
				temp.z = _rotateFrom;
				_timeAnimating = 0;
				_isAnimating = _isRepeating;
			}
			target.localRotation = Quaternion.Euler(temp);
		}
	}
}
