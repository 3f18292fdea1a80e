/*
 * Drives a one-shot animation on a Transform that can combine uniform scaling, a fade of an NGUI
 * UIPanelAlpha or UISlicedSprite, and a back-and-forth shake. A caller builds it with a target and
 * a duration, enables effects with the add methods, and calls startAnimation. It must then call
 * UpdateAnimation once per frame, since the class has no Update of its own. Each update advances
 * one shared elapsed time and steps every active effect with the same cached delta time. Once the
 * elapsed time reaches the duration, the end methods snap each effect to its final value and the
 * registered callback is invoked by reflection.
 */
using UnityEngine;
using System.Reflection;

/// <summary>
/// Transform animation.
/// </summary>
public class TransformAnimation {
	/// <summary>
	/// Substituted in Initialize only when time is exactly 0, because the per-second rates are
	/// computed by dividing by _time.
	/// </summary>
	private const float DEFAULT_TIME = 1f;
	// 	used to retrieve default value if time is set as 0.
	
    private bool _isInitialized;		//  if this transform instance is initialized.
    
    private bool _isAnimating;			// 	if this transform instance is currently animating
    
    private Transform _target;			// 	target transform
    
    /// <summary>
    /// Captured once in Initialize, not at start. It is kept as a Vector2, so endShakeAnim
    /// restores x and y from it and keeps the target's current z.
    /// </summary>
    private Vector2 _originalPosition;	//  target's initial position. 
    									//	Will be used for shake effect
    
    private bool _isScaleEnabled;		//  if true will use the scale animation
    private float _scaleFrom;			//  base scale
    private float _scaleTo;				//  target scale
    /// <summary>
    /// z is copied from the target's localScale when addScaleAnimation runs, so scaling never
    /// changes depth.
    /// </summary>
    private Vector3 _scaleFromVector;	//  base scale as a Vector3
    private Vector3 _scaleToVector;		//  target scale as a Vector3
    
    /// <summary>
    /// Gates updateScaleAnim; it is set by startScaleAnim and cleared by endScaleAnim.
    /// </summary>
    private bool scale_isAnimating;		//  if the animation has started. 
    									//	Will be used in updating.
		
    private bool _isAlphaEnabled;		//  if true will use the alpha animation
    private UIPanelAlpha _targetAlpha;	//  target's UIPanelAlpha
    private UISlicedSprite _targetAlpha2;	//  target's UISlicedSprite
    private float _alphaFrom;			//  base alpha
    private float _alphaTo;				//  target alpha
    
    private bool alpha_isAnimating;		//  if the animation has started.
    									//	Will be used in updating.
    private bool _uiPanelAlphaUsed = true;	//  if the target uses UIPanelAlpha instead of UISlicedSprite

		
    private bool _isShakeEnabled;		//  if true will use the shake animation
    private bool shake_isAnimating;		//  if the animation has started.
    									//	Will be used in updating.
    private float shake_offsetToMin;	//  internal variable used to determine the offset
    private float shake_offsetToMax;	//  internal variable used to determine the offset
    private Vector3 shake_cachedOffsetVector;	//  offset for the shake animation
    /// <summary>
    /// Toggled on every update, so the offset is applied on one frame and removed on the next.
    /// </summary>
    private bool shake_onShake;	//  if the offset is currently applied.
     													    													
    /// <summary>
    /// Reset to 0 by both startAnimation and endAnimation, and compared against _time to decide
    /// when to finish.
    /// </summary>
    private float _timeAnimating;		//  total time this animation is played
    private float _time;				//  time base for the animation
    
    //===================Cached calculation from update	
    private float _cachedScaleToValuePerFrame;	
    												//  -1 scaling up
    												//	 1 scaling down
    private Vector3 _cachedVector3Up;   			//  cached vector3 up used for the animation 
    private Vector3 _cachedVector3Right;			//  cached vector3 right used for the animation 
    private float _cachedAlphaToValuePerFrame;		//  1 fading in
    												// -1 fading out
    private float _cachedDeltaTime;					// cached deltatime 
    
    /// <summary>
    /// Together with function and parameters, this is used only by doCallback; a null value here
    /// disables the callback.
    /// </summary>
    private object class_ptr;			// callback object
    private string function; 			// callback function
    private object[] parameters; 		// callback parameters
    
    /// <summary>
    /// Initializes a new instance of the <see cref="TransformAnimation"/> class.
    /// </summary>
    /// <param name="target">Target.</param>
    /// <param name="time">Time.</param>
	public TransformAnimation(Transform target, float time) {
		Initialize(target, time);
	}

    /// <summary>
    /// Calls the method to callback. called when animation is finished.
    /// </summary>
    public void doCallback() {
        if (class_ptr != null) {
            // GetMethod(string) finds only public methods and throws when the name is overloaded,
            // so the callback must be a single public method whose parameters match the array.
            class_ptr.GetType().GetMethod(function).Invoke(class_ptr, parameters);
        }
    }

    /// <summary>
    /// Adds the call back.
    /// </summary>
    /// <param name="p_class_ptr">P_class_ptr.</param>
    /// <param name="p_function">P_function.</param>
    /// <param name="p_parameters">P_parameters.</param>
    public void addCallBack(object p_class_ptr, string p_function, object[] p_parameters) {
        // Each call replaces any earlier callback; only one can be registered.
        class_ptr = p_class_ptr;
        function = p_function;
        parameters = p_parameters;
    }
	/// <summary>
    /// Initializes an instance of the <see cref="TransformAnimation"/> class.
    /// </summary>
    /// <param name="target">Target.</param>
    /// <param name="time">Time.</param>
	public void Initialize(Transform target, float time) {
		 	// 	mainly used to initialize the variables retrieved from the constructors
		  	// 	if time = 0 we will use the DEFAULT_TIME
		
		if (_isInitialized == false) {
    		// Everything in this block runs only on the first call; later calls with another
    		// target or time are ignored.
    		if (target != null) {
    			_target = target;
    		}
    		else {
    			Debug.LogError("Target(Transform) is null");
    		}
    		
    		// Example: a time of 0 gives _time = 1, so the animation lasts one second.
    		if (time == 0) {
    			_time = DEFAULT_TIME;
    		}
    		else {
    			_time = time;
    		}
    		// Any later shake restores this position, even if the target was moved between
    		// Initialize and startAnimation.
    		_originalPosition = _target.localPosition;
    		
            _isInitialized = true;
        }
	}

    /// <summary>
    /// Adds the scale animation.
    /// </summary>
    /// <param name="scaleFrom">Scale from.</param>
    /// <param name="scaleTo">Scale to.</param>
    public void addScaleAnimation(float scaleFrom, float scaleTo) {
        _isScaleEnabled = true;					//	we enable the actual scaling, will be used in scaling updates
        
        _scaleFrom = scaleFrom;					//	store the base value
        _scaleTo = scaleTo;						//  store the target value
        
        // Relies on Initialize having set _target, which the constructor always does first.
        _scaleToVector = new Vector3(_scaleTo, _scaleTo, _target.localScale.z);			//  cache Vector3 target scale
        _scaleFromVector = new Vector3(_scaleFrom, _scaleFrom, _target.localScale.z);	//  cache Vector3 base scale
        
        // The rate computed below is later subtracted, so its sign is flipped when growing. For
        // scaleFrom 1, scaleTo 2 and time 0.5, the rate is (2 - 1) / 0.5 * -1 = -2, and subtracting -2
        // times the delta time makes x and y grow.
        scale_isAnimating = false;				//  animation ready but not yet started
        
        //	compute how much scale shall be applied per frame
        _cachedScaleToValuePerFrame = (Mathf.Abs(_scaleTo - _scaleFrom) / _time) * ((_scaleTo > _scaleFrom) ? -1f : 1f);
        
        
        //	compute vectoring
        _cachedVector3Up = Vector3.up;
        // Unit axes let updateScaleAnim change only x and y by the same amount each frame.
        _cachedVector3Right = Vector3.right;
    }

    /// <summary>
    /// Adds the alpha animation.
    /// </summary>
    /// <param name="alphaFrom">Alpha from.</param>
    /// <param name="alphaTo">Alpha to.</param>
    public void addAlphaAnimation(float alphaFrom, float alphaTo) {
        UIPanelAlpha temp = _target.GetComponent<UIPanelAlpha>();	//  try to retrieve the UIPanelAlpha Component
        
        UISlicedSprite temp2 = _target.GetComponent<UISlicedSprite>();	//  try to retrieve the UISlicedSprite Component
        
        // When both components exist, UIPanelAlpha wins and the sprite is ignored.
        if (temp == null) {	// 	if retrieval fails use UISlicedSprite
            _uiPanelAlphaUsed = false;
        }
   
		// 	if target has either UIPanelAlpha or UISlicedSprite
        if (temp != null || temp2 != null) {
        		
            // If neither component is present, alpha stays disabled and startAnimation skips it
            // entirely.
            _isAlphaEnabled = true;		//  alpha animation will be used
            
            if (_uiPanelAlphaUsed) {	//  if target has UIPanelAlpha
            	_targetAlpha = temp;	
            }
            else {						//  if target has UISlicedSprite
            	_targetAlpha2 = temp2;
            }
            
            _alphaFrom = alphaFrom;		// 	store base alpha
            // The rate computed next is used only by the UIPanelAlpha path, which adds it every
            // frame. For example, alphaFrom 0 to alphaTo 1 over 0.5 seconds gives 2 per second. The sprite path
            // interpolates from the elapsed ratio instead.
            _alphaTo = alphaTo;			//	store target alpha
            
           //  compute how much alpha shall be applied per frame
            _cachedAlphaToValuePerFrame = (_alphaTo - _alphaFrom) / _time;
          
        }
        else {
            Debug.LogWarning("The target(GameObject) does not have a UIPanelAlpha Component");
        }
    }

    /// <summary>
    /// Adds the shake animation.
    /// </summary>
    /// <param name="offsetToMin">Offset to min.</param>
    /// <param name="offsetToMax">Offset to max.</param>
    public void addShakeAnimation(float offsetToMin, float offsetToMax) {
        _isShakeEnabled = true;			//  shake animation will be used
        
        shake_isAnimating = false;		//  animation initialized but not yet started
        
        shake_offsetToMin = offsetToMin;	//	store shake minimum value
        shake_offsetToMax = offsetToMax;	//	store shake max value
        
        // Cleared here, then replaced with a random direction when the shake starts.
        shake_cachedOffsetVector = new Vector3(0, 0, 0);
        
        shake_onShake = false;
    }

    /// <summary>
    /// Starts the animation.
    /// </summary>
    public void startAnimation() {
        // Resetting the timer lets the same instance be restarted from the beginning after it has
        // finished.
        _timeAnimating = 0;				//  takes in account time delay (If we start to animate this instance in the other frame)
        
       	_isAnimating = true;			//  start updating this instance.
       
        // Only effects added before this call are started; adding one later leaves it idle until
        // the next start.
        if (_isScaleEnabled) {			//	start animating the scale
            startScaleAnim();
        }

        if (_isAlphaEnabled) {			//	start animating the alpha
            startAlphaAnim();
        }

        if (_isShakeEnabled) {			// 	start animating the shake
            startShakeAnim();
        }
    }

    /// <summary>
    /// Starts the scale animation.
    /// </summary>
    public void startScaleAnim() {
        scale_isAnimating = true;				//  scale animation starts!
        
        // Snaps to the base scale first, so the per-frame steps in updateScaleAnim always begin
        // from scaleFrom.
        _target.localScale = _scaleFromVector;	//  start scaling from the base scale
    }

    /// <summary>
    /// Starts the alpha animation.
    /// </summary>
    public void startAlphaAnim() {
        alpha_isAnimating = true;				
        
        if (_uiPanelAlphaUsed) {				//  start from the base alpha 
            _targetAlpha.alpha = _alphaFrom;	
        }
        else {
            // The sprite's color is replaced with white plus the alpha, so any tint it had is
            // lost.
            Color temp = Color.white;
            temp.a = _alphaFrom;
            _targetAlpha2.color = temp;
        }
    }

    /// <summary>
    /// Starts the shake animation.
    /// </summary>
    public void startShakeAnim() {
        shake_isAnimating = true;										//	shake animation starts!
        
        shake_onShake = false;
        
        // One direction is chosen per start and reused every frame, so the shake jitters along a
        // single axis or diagonal.
        shake_cachedOffsetVector = getRandomShakeOffset();
    }

    /// <summary>
    /// Ends the animation.
    /// </summary>
    void endAnimation() {
        _timeAnimating = 0;
    	_isAnimating = false;				//	stop animation, stop updating
        
        // The end methods snap each effect to its exact final value, which absorbs the overshoot
        // left by the delta-time steps.
        if (_isScaleEnabled) {				//	stop scale animation
            endScaleAnim();
        }

        if (_isAlphaEnabled) {				// 	stop alpha animation
            endAlphaAnim();
        }

        if (_isShakeEnabled) {				// 	stop shake animation
            endShakeAnim();
        }
    }

    /// <summary>
    /// Ends the scale animation.
    /// </summary>
    void endScaleAnim() {
        scale_isAnimating = false;
        // This forces the target scale exactly, whatever the stepping reached.
        _target.localScale = _scaleToVector;
    }

    /// <summary>
    /// Ends the alpha animation.
    /// </summary>
    void endAlphaAnim() {
        alpha_isAnimating = false;
        if (_uiPanelAlphaUsed) {
            _targetAlpha.alpha = _alphaTo;
        }
        else {
            Color temp = Color.white;
            temp.a = _alphaTo;
            _targetAlpha2.color = temp;
        }
    }

    /// <summary>
    /// Ends the shake animation.
    /// </summary>
    void endShakeAnim() {
        shake_isAnimating = false;
        // This also clears any offset left on when the frame count was odd.
        _target.localPosition = new Vector3(_originalPosition.x, _originalPosition.y, _target.localPosition.z);
        shake_cachedOffsetVector = Vector3.zero; // 	no more offset, reset to original value
    }

    /// <summary>
    /// Updates the animation.
    /// </summary>
    public void UpdateAnimation() {
    	if (_isAnimating) {					// 	if animation has started
        	// Because the check comes before the increment, one more step is applied after the
        	// elapsed time passes the duration. With _time 1 and frames of 0.4, steps run at 0.4,
        	// 0.8 and 1.2, and the next call ends the animation.
        	if (_time > _timeAnimating) {	//	update animation. When time has elapsed stop updating.
                // Read once so that all three effects move by the same step.
                _cachedDeltaTime = Time.deltaTime;
        	    _timeAnimating += _cachedDeltaTime;
                
                updateScaleAnim();
                updateAlphaAnim();
                updateShakeAnim();
        	}
        	else {							//  stop updating. animation finished.
                endAnimation();
                // Called after endAnimation, so the callback sees the final scale, alpha and
                // position. Since _isAnimating is now false, it fires only once.
                doCallback();
        	}
    	
    	}
    }

    /// <summary>
    /// Updates the scale animation.
    /// </summary>
    void updateScaleAnim() {
        if (scale_isAnimating) {								//  update scale
            // This sees the already incremented time, so on the last step of UpdateAnimation it
            // can be false and the scale is left for endScaleAnim to set.
            if (_time > _timeAnimating) {	//	update scale until time has elapsed
                //  uniform scaling
                //  start scaling up or down until target scale is reached
                _target.localScale -= _cachedVector3Right * _cachedDeltaTime * _cachedScaleToValuePerFrame;
                _target.localScale -= _cachedVector3Up * _cachedDeltaTime * _cachedScaleToValuePerFrame;
            }
        	else if(_targetAlpha != null){	//  this is only true if using addAlphaAnimation() in this class
        		scale_isAnimating = false;	//  else this scale animation is alone
        	}
        }
    }

    /// <summary>
    /// Updates the alpha animation.
    /// </summary>
    void updateAlphaAnim() {
        if (alpha_isAnimating) {
            if (_uiPanelAlphaUsed) {											//  for GUI items UIPanelAlpha is preferred
                // This accumulates, so any drift from uneven frames stays until endAlphaAnim
                // writes alphaTo.
                _targetAlpha.alpha += _cachedDeltaTime * _cachedAlphaToValuePerFrame;
            }
            else {												//	else use UISlicedSprite
            	Color temp = Color.white;
            	// This is recomputed from the elapsed ratio, so it does not drift. For example,
            	// from 0 to 1 at 0.25 seconds of 1 gives 0.25. Lerp clamps past-the-end ratios to
            	// alphaTo.
            	temp.a = Mathf.Lerp(_alphaFrom, _alphaTo, _timeAnimating / _time);
            	_targetAlpha2.color = temp;
            }
        }
    }

    /// <summary>
    /// Updates the shake animation.
    /// </summary>
    void updateShakeAnim() {
        if (shake_isAnimating) {									//  update shake
            // Alternating add and subtract keeps the target near its original position instead of
            // wandering.
            if (shake_onShake == false) {	//  for one frame shake on one side
                _target.localPosition += shake_cachedOffsetVector;
                shake_onShake = true;
            }
            else {							//	for next frame shake back
                _target.localPosition -= shake_cachedOffsetVector;
                shake_onShake = false;
            }
        }
    }

    /// <summary>
    /// Gets the random shake offset for doing shake effect.
    /// </summary>
    /// <returns>The random shake offset.</returns>
    Vector3 getRandomShakeOffset() {
        Vector3 offset = Vector3.zero;
        
        // The integer overload of Random.Range excludes its upper bound, so k is 0 to 3.
        float k = Random.Range(0, 4);							//	random shake direction
                            // 	0 = up
        					// 	1 = right
        					// 	2 = diagonal top right
        					// 	3 = diagonal bottom right

        float l = (Random.Range(0, 2) == 0) ? 1 : -1;			//	for the randoming of direction either up-down or left-right
        
        
        //	start getting a random shake offset by offseting in only one direction
        if (k == 0) {
            offset = l * (Vector3.up * shake_offsetToMax);
        }
        else if (k == 1) {
            offset = l * (Vector3.right * shake_offsetToMax);
        }
        else if (k == 2) {
            offset = l * (Vector3.right * shake_offsetToMax);
            // Diagonals move on both axes by the full amount; with max 3 and l = -1, case 2 gives
            // (-3, -3, 0).
            offset += l * (Vector3.up * shake_offsetToMax);
        }
        else if (k == 3) {
            offset = l * (Vector3.right * shake_offsetToMax);
            offset -= l * (Vector3.up * shake_offsetToMax);
        }
        return offset;
    }

    /// <summary>
    /// Determines whether this instance is animating this instance.
    /// </summary>
    /// <returns><c>true</c> if this instance is animating; otherwise, <c>false</c>.</returns>
    private bool isAnimating() {
        return _isAnimating;
    }

    /// <summary>
    /// Resets to original scale.
    /// </summary>
    public void resetToOriginalScale() {
        // This sets only the scale; it does not stop a running animation, which keeps stepping
        // from here.
        _target.localScale = _scaleFromVector;
    }

    /// <summary>
    /// Resets to original alpha.
    /// </summary>
    public void resetToOriginalAlpha() {
        if (_uiPanelAlphaUsed) {
            // Like the scale reset, this uses the branch chosen by addAlphaAnimation and leaves
            // the running state untouched.
            _targetAlpha.alpha = _alphaFrom;
        }
        else {
            Color temp = Color.white;
            temp.a = _alphaFrom;
            _targetAlpha2.color = temp;    
        }
    }
}
