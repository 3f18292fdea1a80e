/*
 * Drives the options screen through one OptionsGUIView. Initialize builds the view and caches its
 * list of UI objects. The remaining methods forward listener registration, the slider value,
 * connection sprites, destruction and animations to that view. Every method other than Initialize
 * and initGUIView dereferences the view, so Initialize must run first.
 */
using UnityEngine;
using System.Collections.Generic;


public class OptionsGUIController : BasicController
{
	OptionsGUIView _optionsGUIView;

	/// <summary>
	/// Taken once from the view's GameObjectList; setSceneSlideAnimations animates exactly these
	/// objects, in list order.
	/// </summary>
	List<GameObject> cached_AllViewGO;

	public override void Initialize()
	{
		base.Initialize();

		initGUIView();
	}

	public void initGUIView()
	{
		_optionsGUIView = new OptionsGUIView();
		_optionsGUIView.CreateGUI();

		cached_AllViewGO = _optionsGUIView.getUIList();
	}

	public void removeButtonHandlers()
	{
		_optionsGUIView.RemoveButtonHandlers();
	}

	/// <summary>
	/// Passes the delegate straight to the slider's onValueChange, so a handler added twice runs
	/// twice and each remove drops one copy.
	/// </summary>
	public void addSliderListener(UISlider.OnValueChange callback){
		_optionsGUIView.addSliderListener(callback);
	}

	public void removeSliderListener(UISlider.OnValueChange callback){
		_optionsGUIView.removeSliderListener(callback);
	}

	public void addFacebookButtonListener(UIEventListener.VoidDelegate handler){
		_optionsGUIView.addFacebookButtonListener(handler);
	} 

	public void removeFacebookButtonListener(UIEventListener.VoidDelegate handler){
		_optionsGUIView.removeFacebookButtonListener(handler);
	}

	public void addTwitterButtonListener(UIEventListener.VoidDelegate handler){
		_optionsGUIView.addTwitterButtonListener(handler);
	} 

	public void removeTwitterButtonListener(UIEventListener.VoidDelegate handler){
		_optionsGUIView.removeTwitterButtonListener(handler);
	}

	public void addBackButtonListener(UIEventListener.VoidDelegate handler){
		_optionsGUIView.addBackButtonListener(handler);
	}

	public void removeBackButtonListener(UIEventListener.VoidDelegate handler){
		_optionsGUIView.removeBackButtonListener(handler);
	}

	public void addResetDataButtonListener(UIEventListener.VoidDelegate handler){
		_optionsGUIView.addResetDataButtonListener(handler);
	}

	public void removeResetDataButtonListener(UIEventListener.VoidDelegate handler){
		_optionsGUIView.removeResetDataButtonListener(handler);
	}

	// OTHER FUNCTIONS /////////////////////////////////////

	//Destroys the GUI in Options scene
	public void Destroy()
	{
		GameObject.Destroy(_optionsGUIView.GUIObject);
	}

	/*
	 * Set the position of the slider value
	 * 
	 * @param float float value of the control sensitivity 
	 */ 
	public void setTiltSensitivity(float val){
		Debug.Log(val);
		Debug.Log(_optionsGUIView.getSliderComponent().sliderValue);
		// Sets the slider's value directly; the logs print the requested value and the slider
		// value before and after the write.
		_optionsGUIView.getSliderComponent().sliderValue = val;
		Debug.Log(_optionsGUIView.getSliderComponent().sliderValue);
	}

	public void setFacebookConnected(bool val){
		_optionsGUIView.setFacebookConnected(val);
	}

	public void setTwitterConnected(bool val){
		_optionsGUIView.setTwitterConnected(val);
	}

	public void DestroyRedBackground(){
		// The null check lets this run even when GetButton returns nothing for the background
		// path.
		if(_optionsGUIView.getBackgroundGO()!=null){
			GameObject.Destroy(_optionsGUIView.getBackgroundGO());
		}
	}

	public void setSlideAnimation(SlideType type, float time, bool slideIn, object classPtr, string callbackFcn){
		SlideAnimation.setAnimation(_optionsGUIView.getPanelGO(), type, time, slideIn, 0.0f, classPtr, callbackFcn);
	}

	/// <summary>
	/// Slides the options panel with no callback object or method name.
	/// </summary>
	public void setSlideAnimation(SlideType type, float time, bool slideIn){
		setSlideAnimation(type, time, slideIn, null, null);
	}

	public void setFadeAnimation(FadeType type, float time, object classPtr, string callbackFcn, bool oneShot){
		// Fades the options panel, forwarding time, callback and oneShot, with Color.clear and a
		// null argument passed through to FadeAnimation.
		FadeAnimation.setAnimation(_optionsGUIView.getPanelGO(), type, time, Color.clear, classPtr, callbackFcn, null, oneShot);
	}


	/*
	 * This is the call back function for GUI animation of the buttons in Options
	 */ 
	public void setSceneSlideAnimations()
	{
		// Each cached object slides down over 0.5 s after a delay of 0.05 s times its index. The
		// object at index 4 starts at 0.2 s, so the list cascades in order.
		float delay = 0.05f;
		for(int i = 0; i < cached_AllViewGO.Count; i++)
		{
			SlideAnimation.setAnimation(cached_AllViewGO[i], SlideType.Down, 0.5f, true, delay * i, null, null);
		}
	}

}
