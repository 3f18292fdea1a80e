/*
 * Moves this GameObject's local position in a straight line from moveFrom to moveTo over
 * animationTime, rounding each coordinate to a whole unit. setAnimation reuses or adds the
 * component, sets its values, registers an optional callback and can start it at once. A delay is
 * handed to static_coroutine along with the name setIsAnimating. Finishing snaps the position to
 * moveTo and fires the callback.
 */
using UnityEngine;

public class MoveAnimation : CommonAnimation {
	public Vector3 moveFrom;
	public Vector3 moveTo;

	Vector3 _PosDiff = Vector3.zero;

	float _mult = 1f;

    public static MoveAnimation setAnimation( GameObject go , Vector3 mFrom , Vector3 mTo , float time
		                 ,float delay=0 , bool startImmediately=false
                         ,object classPtr=null , string callbackFcn=null , object[] args=null , bool oneShot=false)
    {
        MoveAnimation temp;
		// Reusing an existing component means repeated calls reconfigure one mover instead of
		// stacking several.
		if ((temp = go.GetComponent<MoveAnimation>()) == null)
        {
			temp = go.AddComponent<MoveAnimation>();
		}
        temp.Initialize();
        temp.setValues(mFrom, mTo, time);
        if (classPtr != null && callbackFcn != null)
        {
            temp.addCallBack(classPtr, callbackFcn, args, oneShot);
        }
        if (startImmediately)
        {
			temp.StartAnimation(true , delay);
		}
		return temp;
	}

	void Start() {
		Initialize();
	}
	
	//fromto	
	public override void Initialize() {
		base.Initialize();
	}
	
	public void setValues(Vector3 mFrom , Vector3 mTo , float time) {
		moveFrom = mFrom;
		moveTo = mTo;

		// Stored as from minus to, so Update subtracts a fraction of it. For example, from (0,0,0)
		// to (100,50,0) at percent 0.5 gives (50,25,0).
		_PosDiff = moveFrom - moveTo;

		animationTime = time;
	}
	
	public void StartAnimation(bool flag , float delay=0) {
		// Passing false ends the motion: animating stops, the position snaps to moveTo, then the
		// callback fires, so it may start a new move on this component.
		// With a delay the position is set at once, but motion waits until setIsAnimating turns it
		// on.
		isAnimating = (delay > 0)?false:flag;

		timeAnimating = 0;
		target.localPosition = (flag)?moveFrom:moveTo;

		if (delay > 0) {
			static_coroutine.getInstance.DoReflection(this , "setIsAnimating" , new object[]{ flag } , delay);
		}

		if (flag == false) {
			doCallback();
		}
	}

	public void setIsAnimating(bool flag) {
		isAnimating = flag;
	}
    
	void Update() {
		if (isAnimating) {
			// Dividing by timeScale makes the move run at real-time speed. For example, timeScale
			// 0.5 with a delta of 0.01 adds 0.02. When paused, fixedDeltaTime keeps it moving.
			timeAnimating += (Time.timeScale > 0) ? Time.deltaTime / Time.timeScale : Time.fixedDeltaTime;
            float percent = timeAnimating / animationTime;

            if (animationTime > timeAnimating)
            {
				Vector3 temp = target.localPosition;
                temp.x = Mathf.Round(moveFrom.x - (_PosDiff.x*percent));
                temp.y = Mathf.Round(moveFrom.y - (_PosDiff.y*percent));
				temp.z = Mathf.Round(moveFrom.z - (_PosDiff.z*percent));

				target.localPosition = temp;
			}
            else
            {
                // This reaches the false branch above, which ends the move at moveTo.
                StartAnimation(false);
			}
		}
	}
}
