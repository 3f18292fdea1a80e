/*
 * Wraps a GameObject and caches its UISlicedSprite. Assigning SlicedSpriteHolder refreshes
 * slicedSprite, and the constructor runs that lookup twice, via the setter and via init.
 */
using UnityEngine;

public class NGUISlicedSprite {
	
	//element
	private GameObject _slicedSpriteHolder = null;
	public UISlicedSprite slicedSprite = null;
	
	#region CONSTRUCTOR
	/// <summary>
	/// constructor requiring a gameobject to init NGUI classes
	/// </summary>
	/// <param name="gameObject">game object containing NGUI elements</param>
	public NGUISlicedSprite(GameObject gameObject){
		
		SlicedSpriteHolder = gameObject;
		init();
	}
	#endregion
	
	#region ACCESSORS
	public GameObject SlicedSpriteHolder
	{
		get { return this._slicedSpriteHolder; }
		set {	this._slicedSpriteHolder = value;		setSlicedSpriteElements();	}
	}
	#endregion
	
	#region METHODS
	private void init(){
		setSlicedSpriteElements();
	}
	
	/// <summary>
	/// Internal Method to get the NGUI SlicedSprite Element
	/// </summary>
	private void setSlicedSpriteElements(){
		// Only the holder's own components are searched, so slicedSprite is null when the holder
		// has no UISlicedSprite.
		slicedSprite = _slicedSpriteHolder.GetComponent<UISlicedSprite>();
	}
	#endregion
}
