using UnityEngine;

/// <summary>
/// One pooled blood drop: from the wolf's wound it arcs to the ground behind, and once the player
/// touches it (PlayerCollider sets playerTarget and attrIsEnabled) it flies to the player and is
/// counted through PlayerSignals.bloodDropSignal.
/// </summary>
public class BloodDropVC : MonoBehaviour
{
	private const float DROP_TIME = 0.5f;
	private const float ATTRACT_SPEED = 1000f;

	public bool isEnabled;
	public bool attrIsEnabled;
	public GameObject target;
	public GameObject container;
	public GameObject playerTarget;

	private Vector3[] _path = new Vector3[3];
	private float _timeDropping;

	public void resetData()
	{
		attrIsEnabled = false;
		playerTarget = null;
		_timeDropping = 0f;

		Vector3 hitPos = transform.position;
		_path[0] = hitPos;
		_path[1] = new Vector3(hitPos.x + Random.Range(-10f, 10f), hitPos.y + Random.Range(5f, 10f), hitPos.z - 10f);
		_path[2] = new Vector3(_path[1].x, 0f, hitPos.z - 20f);
	}

	void Update()
	{
		if (!isEnabled) {
			return;
		}

		if (attrIsEnabled && playerTarget != null) {
			flyToPlayer();
		} else if (_timeDropping < DROP_TIME) {
			_timeDropping += Time.deltaTime;
			float t = Mathf.Clamp(_timeDropping / DROP_TIME, 0f, 1f) * 2f;
			transform.position = t < 1f ? Vector3.Lerp(_path[0], _path[1], t) : Vector3.Lerp(_path[1], _path[2], t - 1f);
		}
	}

	private void flyToPlayer()
	{
		Vector3 toPlayer = playerTarget.transform.position - transform.position;
		float step = ATTRACT_SPEED * Time.deltaTime;
		if (toPlayer.magnitude <= step) {
			attrIsEnabled = false;
			gameObject.SetActive(false);
			PlayerSignals.bloodDropSignal.dispatch();
		} else {
			transform.position += toPlayer.normalized * step;
		}
	}
}
