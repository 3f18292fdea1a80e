/*
 * Wraps a GameObject and caches its UITexture, refreshed on each TextureHolder assignment;
 * construction performs the lookup twice.
 */
using UnityEngine;

public class NGUITexture {
	//element
	private GameObject _textureHolder = null;
	public UITexture texture = null;
	
	#region CONSTRUCTOR
	/// <summary>
	/// constructor requiring a gameobject to init NGUI classes
	/// </summary>
	/// <param name="gameObject">game object containing NGUI elements</param>
	public NGUITexture(GameObject gameObject){
		
		TextureHolder = gameObject;
		init();
	}
	#endregion
	
	#region ACCESSORS
	public GameObject TextureHolder
	{
		get { return this._textureHolder; }
		set {	this._textureHolder = value;		setTextureElements();	}
	}
	#endregion
	
	#region METHODS
	private void init(){
		setTextureElements();
	}
	
	/// <summary>
	/// Internal Method to get the NGUI Texture Element
	/// </summary>
	private void setTextureElements(){
		// Searches the holder itself only, leaving texture null when it has no UITexture
		// component.
		texture = _textureHolder.GetComponent<UITexture>();
	}
	#endregion
}
