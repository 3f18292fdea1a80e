/*
 * Wraps the legacy Animation component of the assigned GameObject. Setting gameObject looks up
 * anim, so it must be set before any other method is called.
 */
using UnityEngine;

public class AnimationController 
{
	private GameObject _gameObject;
	public Animation anim;
	
	public GameObject gameObject
	{
		get 
		{
			return _gameObject;
		}
		set
		{
			_gameObject = value;
			setAnimComponent(value);
		}
	}
	
	public void setAnimation(string animRef)
	{		
		anim.CrossFade (animRef);
	}
	
	public void setLayer(string animRef, int layer)
	{		
		anim[animRef].layer = layer;
	}

	public void setWrapMode(WrapMode mode)
	{
		anim.wrapMode = mode;
	}
	
	public bool isPlaying(string animRef)
	{
		// True only while the named clip and the component as a whole are both playing.
		return anim.IsPlaying (animRef) && anim.isPlaying;
	}
	
	void setAnimComponent(GameObject go)
	{
		anim = go.GetComponent<Animation>().animation;
	}
}
