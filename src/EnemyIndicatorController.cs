/*
 * Shows a marker at the left or right edge when a target lies more than 45 degrees off the
 * holder's facing direction. Initialize builds the view from a prefab, stores the target and
 * holder, and caches the marker's transform and renderer. It then parents the marker to the main
 * camera, so the marker's local offsets follow the camera. UpdateState does nothing until
 * setEnable(true) is called, and setEnable needs the view that Initialize creates, so Initialize
 * must come first.
 */
using UnityEngine;

public class EnemyIndicatorController : BasicController
{
    EnemyIndicatorView m_enemyIndicatorView;
    Transform _target;
    Transform _holder;

    Transform _cachedTrans;
    Renderer _cachedRenderer;

    Vector3 _originalPosition;
    Vector3 _rightPosition;
    Vector3 _leftPosition;

    float _angleThreshold;
    bool _isEnabled;


    /// <summary>
    /// InitView has to run before InitCacheComponents, because the caching step reads the
    /// GameObject that the view creates.
    /// </summary>
    public void Initialize(Transform target, Transform holder)
    {
        base.Initialize();
        InitView();
        setTarget(target);
        setHolder(holder);
        InitCacheComponents();
    }

    /// <summary>
    /// Sets both the marker's active state and the flag that gates updateEnemyPositionIndicator, so
    /// a disabled indicator is hidden and also skips its per-frame angle work.
    /// </summary>
    public void setEnable(bool val)
    {
        m_enemyIndicatorView.enemyIndicatorGO.SetActive(val);
        _isEnabled = val;
    }

    private void InitView()
    {
        m_enemyIndicatorView = new EnemyIndicatorView();
        m_enemyIndicatorView.CreateGUI();
    }

    public void setTarget(Transform target)
    {
        _target = target;
    }

    public void setHolder(Transform holder)
    {
        _holder = holder;
    }

    private void InitCacheComponents()
    {
        _cachedTrans = m_enemyIndicatorView.enemyIndicatorGO.GetComponent<Transform>();
        _cachedRenderer = _cachedTrans.GetComponentInChildren<Renderer>();
        _originalPosition = _cachedTrans.localPosition;
        // The side positions keep the marker's current local y and z and put x at +20 or -20.
        _rightPosition = new Vector3(20.0f, _cachedTrans.localPosition.y, _cachedTrans.localPosition.z);
        _leftPosition = new Vector3(-20.0f, _cachedTrans.localPosition.y, _cachedTrans.localPosition.z);
        _angleThreshold = 45.0f;

        // The offsets above are read before this reparenting to the main camera.
        m_enemyIndicatorView.enemyIndicatorGO.transform.parent = Camera.mainCamera.GetComponent<Transform>();
    }

    public override void UpdateState()
    {
        updateEnemyPositionIndicator();
    }

    /// <summary>
    /// Vector3.Angle only returns 0 to 180, so the sign of the cross product's y picks the side.
    /// With the holder facing +z and the target straight to its right (direction (1,0,0)), the
    /// cross product is (0,1,0), which gives +90; a target on the left gives -90.
    /// </summary>
    private float getAngleBetweenCharacters()
    {
        Vector3 targetDir = _target.position - _holder.position;
        float angle = Vector3.Angle(_holder.forward, targetDir);
        if (Vector3.Cross(_holder.forward, targetDir).y < 0)
        {
            angle = -angle;
        }

        return angle;
    }

    /// <summary>
    /// Maps each yaw from 0–360 into the range -180 to 180 (270 becomes -90). It returns holder
    /// minus target: a holder at 350 (that is, -10) and a target at 20 give -30.
    /// </summary>
    private float getAngleDifferenceBetweenPerspective()
    {
        float b = _holder.rotation.eulerAngles.y;

        if (b > 180 && b < 360)
        {
            b = -(360 - b);
        }
        float c = _target.rotation.eulerAngles.y;
        if (c > 180 && c < 360)
        {
            c = -(360 - c);
        }
        return b - c;
    }

    private void updateEnemyPositionIndicator()
    {
        if (_isEnabled)
        {
            float angle = getAngleBetweenCharacters();
            // Only targets outside the 45 degree cone get a marker. An angle of 90 selects the
            // right position, and -60 selects the left one.
            if (Mathf.Abs(angle) > _angleThreshold)
            {
                if (!_cachedRenderer.enabled)
                {
                    _cachedRenderer.enabled = true;
                }
                _cachedTrans.localPosition = angle > 0.0f ? _rightPosition : _leftPosition;

                Debug.Log("EnemyIndicator Showing" + _cachedTrans);
            }
            else
            {
                // hide
                if (_cachedRenderer.enabled)
                {
                    _cachedTrans.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                    _cachedTrans.localPosition = _originalPosition;
                    _cachedRenderer.enabled = false;
                }
            }
        }
    }

    public override void Destroy()
    {
        // Removes only the indicator GameObject that the view created.
        GameObject.Destroy(m_enemyIndicatorView.enemyIndicatorGO);
    }
}
