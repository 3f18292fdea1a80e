using UnityEngine;

namespace AnimationOrTween{
	/// <summary>
	/// If it is toggle, tween direction will be determined based on whether an object is enabled or not.
	/// If it doesn't matter, then use 'Forward'.
	/// </summary>

	public enum Direction { Reverse = -1, Toggle = 0, Forward = 1, }
	
	/// <summary>
	/// What to do if the target of the tween is not currently active in the scene hierarchy but needs to be tweened.
	/// </summary>
	
	public enum EnableCondition
	{
		DoNothing,			// The tween will fail as long as the target object is inactive.
		EnableThenPlay,		// The target game object will be enabled before the tween proceeds.
	}
	
	/// <summary>
	/// What to do after the tween has finished.
	/// </summary>
	
	public enum DisableCondition
	{
		DoNotDisable = 0,			// The target game object will remain active after the tween finishes
		DisableAfterReverse = -1,	// The target game object will be disabled after the reverse tween finishes
		DisableAfterForward = 1,	// The target game object will be disabled after the forward tween finishes
	}
	
	/// <summary>
	/// When the UIButtonActivate script should activate a tween.
	/// </summary>
	
	public enum Trigger
	{
		OnClick,			// Activated when the collider is clicked on
		OnHover,			// Activated when the mouse hovers over the collider
		OnPress,			// Activated when the mouse or touch is pressing down on the collider
		OnHoverTrue,		// Activated when the mouse hovers over the collider
		OnHoverFalse,		// Activated when the mouse stops hovering over the collider
		OnPressTrue,		// Activated when the mouse or touch gets pressed down
		OnPressFalse,		// Activated when the mouse or touch gets released
		OnActivate,			// Activated when the selected state on this button gets a true signal
		OnActivateTrue,		// Activated when the selected state on this button gets a true signal
		OnActivateFalse,	// Activated when the selected state on this button gets a false signal
		OnDoubleClick,		// Activated when the collider is double-clicked on
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}
}
