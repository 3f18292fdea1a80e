/*
 * Drives the trophy room screen. The first Initialize builds a TrophyRoomView, caches its UI list
 * and default label colour, fills lock and tint references, and sets up paging over the item grid.
 * Next and previous move one page by setting the draggable panel's drag amount, then refresh which
 * arrow buttons show, the same refresh that runs after a manual drag. Other methods mark trophies
 * and episodes as locked or unlocked, wire buttons through the view, and animate or destroy it.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrophyRoomController : BasicController
{
	private TrophyRoomView m_trophyRoomView;

	// for item list animation
	private List<GameObject> cached_UIList;
	/// <summary>
	/// Lock sprite names and tint colours, indexed by InitReferences: white at index 1 marks an
	/// owned part, grey at index 0 a missing one.
	/// </summary>
	private string[] _lockRef = new string[2];
	private Color[] _partRef = new Color[2];
	private Color _origTrophyTextColor = Color.white;
	
	private UIDraggablePanel m_itemListDraggablePanel;
	
	private int m_itemIndex;
	private int m_itemsCount;
	private float m_nextPosMultiplier;
		
	public override void Initialize()
	{	
		if(isInitialized)
			return;
		else
		{
			base.Initialize();
			InitView();
			InitCacheGUIComponents();
			InitReferences();
			InitDraggablePanel();
		}
	}
	
	private void InitView()
	{
		m_trophyRoomView = new TrophyRoomView();
		m_trophyRoomView.CreateGUI();
	}
		
	private void InitDraggablePanel()
	{
		m_itemListDraggablePanel = m_trophyRoomView.getItemListDraggablePanel();
		m_itemListDraggablePanel.onDragFinished += onPaneldragfinished;
		
		// One page per grid child; the step is 1/(count-1) so the last index reaches a drag amount
		// of 1. Example: 5 items give a step of 0.25, so index 2 sits at 0.5.
		m_itemsCount = m_trophyRoomView.getItemGridGO().transform.childCount;
		m_nextPosMultiplier = 1f/(m_itemsCount-1f);
		
		m_itemIndex = 0;
		// Run once directly so the previous button starts hidden on the first page.
		onPaneldragfinished();
	}

	/// <summary>
	/// Hides previous on index 0 and next on the last index; m_itemIndex is changed only by
	/// nextPanel and previousPanel.
	/// </summary>
	private void onPaneldragfinished()
	{
		m_trophyRoomView.getPreviousButtonGO().SetActive((m_itemIndex==0)?false:true);
		m_trophyRoomView.getNextButtonGO().SetActive((m_itemIndex==m_itemsCount-1)?false:true);
	}
	
	public void nextPanel()
	{
		if(m_itemIndex!=m_itemsCount-1)
		{
			m_itemIndex++;
			// Sets the horizontal drag amount to step times index with a vertical amount of 0.5,
			// then invokes onDragFinished directly, which includes onPaneldragfinished, to update
			// the arrows.
			m_itemListDraggablePanel.SetDragAmount(m_nextPosMultiplier*m_itemIndex,0.5f,false);
			m_itemListDraggablePanel.onDragFinished();
		}
	}
	
	public void previousPanel()
	{
		if(m_itemIndex!=0)
		{
			m_itemIndex--;
			m_itemListDraggablePanel.SetDragAmount(m_nextPosMultiplier*m_itemIndex,0.5f,false);
			m_itemListDraggablePanel.onDragFinished();
		}
	}
	
	private void InitReferences()
	{
		_lockRef[0] = "tc_bg_episode_unlocked";
		_lockRef[1] = "tc_bg_episode_locked";
		
		_partRef[0] = Color.grey;
		_partRef[1] = Color.white;
	}

	private void InitCacheGUIComponents()
	{
		cached_UIList = m_trophyRoomView.getUIList();
		_origTrophyTextColor = m_trophyRoomView.getTrophyLabel(TrophyType.Head,"Skull").color;
	}

	public void setTrophyRoomLocks(TrophyType currentEpisode)
	{
		// Walks episodes 0 to currentEpisode inclusive, setting each lock sprite to _lockRef[0],
		// and breaks at currentEpisode.
		for(int i=0; i<((int)currentEpisode+1); i++)
		{
			if(i==(int)currentEpisode)
			{
				UISprite sprite = m_trophyRoomView.getLockSprite((TrophyType)i);
				sprite.spriteName = _lockRef[0];
				break;
			}
			else
			{
				UISprite sprite = m_trophyRoomView.getLockSprite((TrophyType)i);
				sprite.spriteName = _lockRef[0];
			}
		}
	}
	
	public void setTrophySpriteUnlocked(TrophyType type, bool flag, string name)
	{
		m_trophyRoomView.getTrophySprite(type, name).color = _partRef[ (flag) ? 1 : 0];
		m_trophyRoomView.getTrophyLabel(type, name).color = (flag) ? _origTrophyTextColor : _partRef[0];
	}

	public void setTrophyUnlocked(TrophyType type, bool flag, string name, string dateAcquired)
	{
		// A locked trophy gets "_miss" appended to its sprite name, a grey label and a visible
		// lock; the acquired text is set either way.
		m_trophyRoomView.getTrophySprite(type, name).spriteName += (flag) ? "" : "_miss";
		m_trophyRoomView.getTrophyLabel(type, name).color = (flag) ? _origTrophyTextColor : _partRef[0];
		m_trophyRoomView.getLockSprite(type, name).enabled = !flag;

		m_trophyRoomView.getTrophyAcquiredLabel(type, name).text = dateAcquired;
	}

	public void AddCloseButtonClickHandler(UIEventListener.VoidDelegate handler)
	{
		m_trophyRoomView.AddCloseButtonClickHandler(handler);
	}

	public void AddNextButtonClickHandler(UIEventListener.VoidDelegate handler)
	{
		m_trophyRoomView.AddNextButtonClickHandler(handler);
	}

	public void AddPreviousButtonClickHandler(UIEventListener.VoidDelegate handler)
	{
		m_trophyRoomView.AddPreviousButtonClickHandler(handler);
	}

	public void RemoveButtonHandlers()
	{
		m_trophyRoomView.RemoveButtonHandlers();
	}

	public void DestroyRedBackground()
	{
		if(m_trophyRoomView.getBackgroundGO() != null)
		{
			GameObject.Destroy(m_trophyRoomView.getBackgroundGO());
		}
	}

	public override void Destroy()
	{
		if(m_trophyRoomView.getTrophyRoomGO()!=null)
		{
			GameObject.Destroy(m_trophyRoomView.getTrophyRoomGO());
		}
		// Unsubscribes from the drag event before the component is destroyed.
		m_itemListDraggablePanel.onDragFinished -= onPaneldragfinished;
		GameObject.Destroy(this);
	}
	
	public void setSlideAnimation(SlideType type, float time, bool slideIn, 
								  object classPtr, string callbackFcn)
	{
		SlideAnimation.setAnimation(m_trophyRoomView.getPanelGO(), type, time, slideIn, 0, classPtr, callbackFcn);
	}

	public void setSlideAnimation(SlideType type, float time, bool slideIn)
	{
		setSlideAnimation(type, time, slideIn, null, null);
	}

	public void setSceneSlideAnimation()
	{
		float waitInterval = 0.1f;

		// Each UI element slides down over 0.5 seconds, staggered 0.1 seconds apart by index.
		for(int i=0; i<cached_UIList.Count; i++)
		{
			SlideAnimation.setAnimation(cached_UIList[i], SlideType.Down, 0.5f, true, waitInterval*i);
		}
	}

	public void setFadeAnimation(FadeType type, float time, object classPtr, string callbackFcn)
	{
		// Fades the panel with a white colour argument; the callback pair goes straight to
		// FadeAnimation.
		FadeAnimation.setAnimation(true,
								   m_trophyRoomView.getPanelGO(), type, time, Color.white, classPtr, callbackFcn);
	}
}
