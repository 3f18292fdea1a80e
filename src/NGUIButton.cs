/*
 * Wraps an NGUI button GameObject and caches its button components. Assigning ButtonHolder reruns
 * the lookup, and the constructor does so twice: once through the setter and once through init.
 * UIButton and its effect components are read from the holder itself. The label and background
 * sprite come from a search over the holder and its children.
 */
using UnityEngine;

public class NGUIButton {
	
	//elements
	private GameObject _buttonHolder = null;
	public UILabel buttonLabel = null;
	public UISlicedSprite buttonBackground = null;
	public UIButton button = null;
	public UIButtonScale buttonScale = null;
	public UIButtonColor buttonColor = null;
	public UIButtonOffset buttonOffset = null;
	public UIButtonSound buttonSound = null;
	
	#region CONSTRUCTORS
	/// <summary>
	/// constructor requiring a gameobject to init NGUI classes
	/// </summary>
	/// <param name="gameObject">game object containing NGUI elements</param>
	public NGUIButton(GameObject gameObject){
		
		ButtonHolder = gameObject;
		init();
	}
	#endregion
	
	#region ACCESSORS
	
	/// <summary>
	/// NGUI Button holder
	/// </summary>
	/// <value>The game object containing th NGUI Button.</value>
	public GameObject ButtonHolder
	{
		get { return this._buttonHolder; }
		set {	this._buttonHolder = value;		setButtonElements();	}
	}
	#endregion
	
	#region METHODS
	/// <summary>
	/// Inits the NGUI button.
	/// </summary>
	private void init(){
		setButtonElements();
	}
	
	/// <summary>
	/// Internal Method to get the NGUI Button Elements
	/// </summary>
	private void setButtonElements(){
		 button = _buttonHolder.GetComponent<UIButton>();
		 buttonColor = _buttonHolder.GetComponent<UIButtonColor>();
		 buttonScale = _buttonHolder.GetComponent<UIButtonScale>();
		 buttonOffset = _buttonHolder.GetComponent<UIButtonOffset>();
		 buttonSound = _buttonHolder.GetComponent<UIButtonSound>();
		
		//get button elements
		Transform[] allTransforms = _buttonHolder.GetComponentsInChildren<Transform>();
		int allTransformsLength = allTransforms.Length;
		
		// GetComponentsInChildren includes the holder itself, so a length of 1 means there are no
		// children and no label or background search.
		if(allTransformsLength > 1)
		{
		   int v = 0;
			for(int i = 0; i < allTransformsLength; i++)
			{
				UILabel lab = allTransforms[i].gameObject.GetComponent<UILabel>();
				UISlicedSprite spr = allTransforms[i].gameObject.GetComponent<UISlicedSprite>();
				
				if(lab!=null)
				{
					buttonLabel = lab; v |= 1;
				}
				
				if(spr!=null)
				{
					buttonBackground = spr; v |= 2;
				}
				
				// v records which kinds were matched, so the search stops once both a label and a background are found.
				// Label and background keep their earlier values when not found.
				if(v == 3){ break; }
			}
			
		}
	}
	#endregion
}
