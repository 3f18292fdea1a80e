/*
 * Collects NGUI widgets from a parent GameObject and its children, and can then force their alpha
 * to 1. getChildren asks getWidget for at most one widget per object and gathers them in a list
 * kept on the instance. setalpha walks such a list and sets alpha according to each entry's exact
 * runtime type.
 */
using System.Collections.Generic;
using UnityEngine;

public class AllChildrenWidgets
{
	public GameObject parent = null;
	
	private List<object> allWidgetContainer = new List<object>();
	
	/// <summary>
	/// AllChildrenWidgets constructor
	/// </summary>
	/// <param name="target">Parent gameobject containing NGUI elements</param>
	public AllChildrenWidgets(GameObject target)
	{
		parent = target;
	}
	
	public void setParent(GameObject target)
	{
	}
	
	/// <summary>
	/// Returns all the NGUI widgets
	/// </summary>
	/// <returns>List of NGUI widgets</returns>
	public List<object> getChildren()
	{
		// Includes parent itself and, by default, only active children.
		allWidgetContainer = new List<object>();
		Transform[] allTransforms = parent.GetComponentsInChildren<Transform>();
		foreach(Transform go in allTransforms)
		{
			object w;
			if((w = getWidget(go.gameObject)) != null)
			{
				// Each getChildren call starts from a fresh list, so earlier entries are not repeated.
				allWidgetContainer.Add(w);
			}
		}
		return allWidgetContainer;
	}
	
	/// <summary>
	/// Sets the alpha channel for widgets
	/// </summary>
	/// <param name="children">List of child NGUI widgets</param>
	public void setalpha (List<object> children)
	{
		for(int i = 0; i < children.Count; i++)
		{
			System.Type t = children[i].GetType();
			// Types are compared exactly, so subclasses fall through, and UILabel entries are left
			// unchanged.
			if(t == typeof(UIPanelAlpha))
			{
				UIPanelAlpha a = (UIPanelAlpha)children[i];
				a.alpha = 1.0f;
			}
			else if(t == typeof(UISlicedSprite))
			{
				UISlicedSprite s = (UISlicedSprite)children[i];
				Color sc = s.color;
				sc.a = 1.0f;
				s.color = sc;
			}
			else if(t == typeof(UISprite))
			{
				UISprite s = (UISprite)children[i];
				Color sc = s.color;
				sc.a = 1.0f;
				s.color = sc;
			}
			else if(t == typeof(UIFilledSprite))
			{
				UIFilledSprite s = (UIFilledSprite)children[i];
				Color sc = s.color;
				sc.a = 1.0f;
				s.color = sc;
			}
		}
	}
	
	/// <summary>
	/// get the NGUI widget component
	/// </summary>
	/// <returns>The widget and returns as an object</returns>
	/// <param name="go">The NGUI gameObject</param>
	private object getWidget(GameObject go)
	{
		object o = null;
		// Checked in priority order: sliced sprite, plain sprite, filled sprite, then label. An
		// object with several of these yields only the first one found.
		UISlicedSprite sp;	if((sp = go.GetComponent<UISlicedSprite>()) !=null	)	o = sp;	else
		{
			UISprite us;	if((us = go.GetComponent<UISprite>()) !=null	)	o = us;	else
			{
				UIFilledSprite uf;	if((uf = go.GetComponent<UIFilledSprite>())	!=null)	o = uf;	else
				{
					UILabel ul;	if((ul = go.GetComponent<UILabel>())	!=null) 	o = ul;
				}
			}
		}
		return o;
	}
}
