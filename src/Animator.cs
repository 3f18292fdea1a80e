/*
 * Fades this object's alpha up to full opacity when it starts, so UI elements appear in a
 * staggered order. The fade time comes from the inspector-set Type.
 */
using UnityEngine;

public class Animator : MonoBehaviour {

	//=====================================================================================================
	// MEMBER VARIABLE DECLARATIONS
	//=====================================================================================================
	
	public enum Type {Background, Loading, ScoreArea, GameCenter, Store, Apps, Share, Play, AllLabels, None}
	/// <summary>
	/// Chosen per object in the inspector. The switch in Start reads it once, so changing it later
	/// has no effect.
	/// </summary>
	public Type type;
	
	//=====================================================================================================
	// OTHER MEMBER FUNCTIONS/EVENTS
	//=====================================================================================================
		
	void Start () 
	{
		// Fade times rise from 0.2s for Background, through 0.4s, 0.6s, 0.8s, 1.0s and 1.2s, to
		// 3.0s for AllLabels. None has no case, so that object is not tweened.
		switch (type)
		{
			case Type.Background:
				TweenAlpha.Begin (gameObject, 0.2f, 1.0f);
				break;
			
			case Type.ScoreArea: 
				TweenAlpha.Begin (gameObject, 0.4f, 1.0f);
			break;
			
		case Type.Loading: 
				TweenAlpha.Begin (gameObject, 0.4f, 1.0f);
				break;
		
			case Type.GameCenter: 
				TweenAlpha.Begin (gameObject, 0.4f, 1.0f);
				break;
			
			case Type.Store:	
				TweenAlpha.Begin (gameObject, 0.6f, 1.0f);
				break;
		
			case Type.Apps: 
				TweenAlpha.Begin (gameObject, 0.8f, 1.0f);
				break;
			
			case Type.Share:
				TweenAlpha.Begin (gameObject, 1.0f, 1.0f);		
				break;
			
			case Type.Play:
				TweenAlpha.Begin (gameObject, 1.2f, 1.0f);				
				break;
				
			case Type.AllLabels:
				TweenAlpha.Begin (gameObject, 3.0f, 1.0f);
				break;
		}
	}
}
