/*
 * Points at something by moving an object out by offset from where it stands and back, in
 * `time` seconds, `times` times over, then leaves it where it stood and calls the callback.
 * setAnimation reuses or adds the component; the place it returns to is its local position
 * when the component first came up.
 */
using UnityEngine;

public class PointAnimation : CommonAnimation {
	Vector3 _origin;
	bool _hasOrigin;
	Vector3 _offset;
	int _times;

	public static PointAnimation setAnimation(GameObject go, float time, Vector3 offset, int times) {
		PointAnimation temp;
		if ((temp = go.GetComponent<PointAnimation>()) == null) {
			temp = go.AddComponent<PointAnimation>();
		}
		temp.Initialize();
		temp.animationTime = time;
		temp._offset = offset;
		temp._times = times;
		temp.timeAnimating = 0;
		temp.isAnimating = true;
		temp.target.localPosition = temp._origin;
		return temp;
	}

	public override void Initialize() {
		base.Initialize();
		if (!_hasOrigin) {
			_origin = target.localPosition;
			_hasOrigin = true;
		}
	}

	void Update() {
		if (isAnimating) {
			timeAnimating += frameTime();
			if (timeAnimating < animationTime * _times) {
				// Out and back once per `time`: sin over half a turn goes 0, 1, 0.
				float phase = (timeAnimating % animationTime) / animationTime;
				target.localPosition = _origin + _offset * Mathf.Sin(phase * Mathf.PI);
			}
			else {
				isAnimating = false;
				target.localPosition = _origin;
				doCallback();
			}
		}
	}
}
