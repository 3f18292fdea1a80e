/*
 * One slot machine reel that scrolls a child sprite strip downward. initValues stores the speed
 * and stop delay, and derives the wrap threshold and per-symbol height from the sprite's y scale
 * relative to a 640-pixel screen height. While spinning, the reel moves down each frame and wraps
 * back to y 0 at the threshold. After startSpinning arms the stop, it waits _time seconds, then
 * snaps to the chosen symbol once it has moved past it.
 */
using UnityEngine;
using System;

public class Reel : MonoBehaviour
{
	public Transform target;
    private float _speed;
    private float _time;
    private int _bonusTypeNum;
    private bool _isSpinning;
    private float _timeElapsed;
    private float _reelPosThreshold;
    private float _rewardExactPositionY;
    private UISprite _cachedSlicedSprite;
    private Transform _cachedItemTransform;
    private bool _isFinishing;
    private Vector3 cached_pos;

    public void initValues(float speed, float time)
    {
        _speed = speed;
        _time = time;
        _cachedSlicedSprite = gameObject.GetComponentInChildren<UISprite>();
        _timeElapsed = 0.0f;

        /**Get the position area of where the reel needs to reposition itself*/
        _reelPosThreshold = -_cachedSlicedSprite.cachedTransform.localScale.y * (Screen.height/640.0f);

        /** Primarily use to stop reel to a exact position*/
        _rewardExactPositionY = -(_cachedSlicedSprite.cachedTransform.localScale.y * (Screen.height / 640.0f))/Enum.GetNames(typeof(SlotMachineBonusType)).Length;
        _isSpinning = true;
        _isFinishing = false;

        cached_pos = this.transform.localPosition;
    }

    private void getSummedLocalScale()
    {
    }

    public void Update()
    {
        if (_isSpinning)
        {
            // cached_pos keeps the unrounded position so rounding never accumulates; only the
            // displayed y is rounded to whole units.
            cached_pos -= Vector3.up * (Time.deltaTime * _speed);

			Vector3 Newpos = cached_pos;
			Newpos.y = Mathf.Round(Newpos.y);
			transform.localPosition = Newpos;

            // Once below the threshold, the reel jumps back to y 0 and the unrounded position is
            // reset with it.
            if (_reelPosThreshold > transform.localPosition.y)
            {
				Vector3 pos;
				pos = transform.localPosition;
				pos.y = 0;
				transform.localPosition = pos;

                cached_pos = pos;
            }

            if (_isFinishing)
            {
                _timeElapsed += Time.deltaTime;

                if(_timeElapsed > _time)
                {
                    float exactPos = 0.0f;
                    Vector3 exactPosVector = transform.localPosition;
                    // The target is the per-symbol step times the bonus index. Example: index 2
                    // with a -320 step stops once y drops below -640 and snaps exactly to -640.
                    if (exactPosVector.y < (exactPos = _rewardExactPositionY * _bonusTypeNum))
                    {
                        _timeElapsed = 0.0f;

                        Vector3 vector = transform.localPosition;
                        vector.y = exactPos;
                        transform.localPosition = vector;
                        _isSpinning = false;
                        _isFinishing = false;
                    }
                }
             }
        }
    }

    /// <summary>
    /// Marks the reel to stop at the position of the given bonus type
    /// </summary>
    public void startSpinning(int bonusType)
    {
        // Motion itself begins in initValues; this only arms the stop at the given index.
        _isFinishing = true;
        _bonusTypeNum = bonusType;

        Debug.Log((SlotMachineBonusType)_bonusTypeNum +" "+_bonusTypeNum);
    }
}
