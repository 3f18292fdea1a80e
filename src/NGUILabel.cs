/*
 * Wraps a GameObject and caches its UILabel, refreshed whenever LabelHolder is assigned; the
 * constructor looks it up twice.
 */
using UnityEngine;

public class NGUILabel {
	
	//element
	private GameObject _labelHolder = null;
	public UILabel label = null;
	
	#region CONSTRUCTOR
	/// <summary>
	/// constructor requiring a gameobject to init NGUI classes
	/// </summary>
	/// <param name="gameObject">game object containing NGUI elements</param>
	public NGUILabel(GameObject gameObject){
		
		LabelHolder = gameObject;
		init();
	}
	#endregion
	
	#region ACCESSORS
	public GameObject LabelHolder
	{
		get { return this._labelHolder; }
		set {	this._labelHolder = value;		setLabelElements();	}
	}
	#endregion
	
	#region METHODS
	private void init(){
		setLabelElements();
	}
	
	/// <summary>
	/// Internal Method to get the NGUI Label Element
	/// </summary>
	private void setLabelElements(){
		// GetComponent searches only the holder, not its children, so label is null if the holder
		// has none.
		label = _labelHolder.GetComponent<UILabel>();
	}
	#endregion
}
