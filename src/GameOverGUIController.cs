/*
 * Runs the single-player game-over results screen. It builds a GameOverGUIView, caches the view's
 * value panels and labels, writes the round's scores into them and passes button handler wiring
 * through to the view. setSceneAnimation fades panels one and two, and the end of panel two's fade
 * calls IntroDone. IntroDone staggers the value panels in with a low hit sound each, then pops
 * each label down from double scale with a high hit sound. When the last label finishes, the
 * caller's stored callback is invoked by name through reflection.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameOverGUIController : BasicController {
	
	private GameOverGUIView _gameOverGUIView;
	
	private Transform ScoreArea_Trans;
	private UILabel Hits_Label;
	private UILabel Distance_Label;
	
	private GameObject _scoreGO; 
	
	public List<GameObject> cached_AllViewGO;
    private List<GameObject> panel_list;
	private List<UILabel> label_list;
	
	/// <summary>
	/// Object and method name saved by setSceneAnimation. playsound_high invokes them by reflection
	/// once the final label's scale animation completes.
	/// </summary>
	private object class_ptr;
	private string callback_function;
	
	public override void Initialize()
	{
		// Returning early keeps a second call from building a second view and replacing the cached
		// lists.
		if(isInitialized)
		{
			return;
		}
		
		base.Initialize();
		InitGameOverGUI();
		InitCacheGUIComponents();
	}
	
	private void InitGameOverGUI()
	{
		_gameOverGUIView = new GameOverGUIView();
		_gameOverGUIView.CreateGUI();
		
		cached_AllViewGO = _gameOverGUIView.GetUIList();
		panel_list = _gameOverGUIView.get_allPanel();
		label_list = _gameOverGUIView.get_LabelList();
	}
	
	private void InitCacheGUIComponents()
	{
	}
	
	public void setFadeAnimation(FadeType type, float time, object classPtr, string callbackFunction)
	{
		FadeAnimation.setAnimation(_gameOverGUIView.getPanelGO_Two(), type, time, Color.clear, classPtr, callbackFunction, null, true);
	}
	
	
	public void setFadeAnimation(FadeType type, float time)
	{
		// This overload starts every fade at once with no delay and no callback. It indexes
		// label_list with panel_list's indices, so label_list must have at least as many entries
		// as panel_list.
		FadeAnimation.setAnimation(true, _gameOverGUIView.getPanelGO_Two(), type, time, Color.clear, null, null, null, true, 0f);
		FadeAnimation.setAnimation(true, _gameOverGUIView.getPanelGO_One(), type, time, Color.clear, null, null, null, true, 0f);
		
		for(int i = 0; i < panel_list.Count; i++)
		{
			FadeAnimation.setAnimation(true, panel_list[i], type, time, Color.clear, null, null, null, true, 0f);
			FadeAnimation.setAnimation(true, label_list[i].gameObject, type, time, Color.clear, null, null, null, true, 0f);
		}
	}
	
	public void setSceneAnimation(FadeType type, float time, object classPtr, string callbackFcn)
	{
		// The callback has to be stored before the fades start, because the chain that ends by
		// calling it begins here. Panel three stays hidden until IntroDone turns it back on.
		class_ptr = classPtr;
		callback_function = callbackFcn;
		setFadeAnimation(type, time, this, "IntroDone");
		_gameOverGUIView.getPanelGO_Three().SetActive(false);
		FadeAnimation.setAnimation(_gameOverGUIView.getPanelGO_One(), type, time, Color.clear, null, null, null, true);
	}
	
	public void setSlideAnimation(SlideType type, float time, bool slideIn, object classPtr, string callbackFcn)
	{
		SlideAnimation.setAnimation(_gameOverGUIView.getPanelGO_One(), type, time, slideIn, 0f, classPtr, callbackFcn);
		SlideAnimation.setAnimation(_gameOverGUIView.getPanelGO_Two(), type, time, slideIn, 0f, classPtr, callbackFcn);
		SlideAnimation.setAnimation(_gameOverGUIView.getPanelGO_Three(), type, time, slideIn, 0f, classPtr, callbackFcn);

	}
	
	public void setPlayerScores(GameOverType type, int timeRem, int bloodAcquired, long totalBlood, int bodyparts)
	{
		_gameOverGUIView.getBodyPartsValue().text = bodyparts.ToString();
		_gameOverGUIView.getTimeRemainingValue().text = timeRem.ToString();
		_gameOverGUIView.getBloodpointsAcquiredValue().text = bloodAcquired.ToString();
		_gameOverGUIView.getTotalBloodpointsValue().text = totalBlood.ToString();
	}
	
	
	public void IntroDone()
	{
		_gameOverGUIView.getPanelGO_Three().SetActive(true);
		
		
		// Worked example with 4 panels: panel i fades in instantly after 0.2*i seconds, at 0, 0.2,
		// 0.4 and 0.6. Label i then starts at 0.8 + 0.5*i seconds, at 0.8, 1.3, 1.8 and 2.3, and
		// takes 0.3 seconds.
		float time_offset = 0.2f;
		
		float num_objects = panel_list.Count;
		for(int i = 0; i < num_objects; i++)
		{
			FadeAnimation.setAnimation(true, panel_list[i], FadeType.FadeIn, 0f, Color.clear, this, "playsound_low", null, true, time_offset*i);
		}
		
		// Every label pops from twice the first label's scale down to that scale, so all labels
		// are assumed to share it. label_list must not be empty.
		Vector3 _StartScale = label_list[0].gameObject.transform.localScale;
		
		for(int i = 0; i < label_list.Count; i++)
		{
			// The index is boxed into a one-element argument array so that the scale animation can
			// pass it to playsound_high when it completes.
			object[] p = new object[1];
			p[0] = i;
			FadeAnimation.setAnimation(true, label_list[i].gameObject, FadeType.FadeIn, 0.3f, Color.clear, null, null, null, true, (time_offset*num_objects) + i*0.5f );
			ScaleAnimation.setAnimation(label_list[i].gameObject, (Vector2)(_StartScale*2f), _StartScale, 0.3f, (time_offset*num_objects) + i*0.5f, 0f, true, this, "playsound_high", p, true, false);
		}
		
		
	}
	
	public void playsound_low()
	{
		static_audiomanager.getInstance.play_sfx(AudioReference.getInstance.getSFXClip(SFXType.SFX_Low_Hit),false); 
	}
	
	public void playsound_high(int index)
	{
		// Index 2 schedules the cash register sound 0.15 seconds later. The last index hands
		// control to the caller's callback and returns before the high hit plays. With three
		// labels, index 2 gets both the cash register and the callback but no high hit.
		int num_object = (label_list.Count-1);
		
		if(index == 2)
		{
			static_coroutine.getInstance.DoReflection(this, "play_cash_register", null, 0.15f);
		}
		
		if(index == num_object)
		{
			static_coroutine.getInstance.DoReflection(class_ptr, callback_function, null, 0f);
			return;
		}
		
		static_audiomanager.getInstance.play_sfx(AudioReference.getInstance.getSFXClip(SFXType.SFX_High_Hit),false);
	}
	
	public void play_cash_register()
	{
		static_audiomanager.getInstance.play_sfx(AudioReference.getInstance.getSFXClip(SFXType.SFX_Cash_Register),false);
	}
	
	public void DestroyRedBackground()
	{
		// Unity's overloaded equality makes an already destroyed background compare equal to null,
		// so repeat calls skip the Destroy.
		if(_gameOverGUIView.getBackgroundGO() != null)
		{
			UnityEngine.GameObject.Destroy(_gameOverGUIView.getBackgroundGO());
		}
	}
	
	public GameObject getBackgroundGO()
	{
		return _gameOverGUIView.getBackgroundGO(); 
	}
	
	public void setViewActive(bool val)
	{
		_gameOverGUIView.GUIObject.SetActive(val);
	}
	
	public void setPanelActive(bool val)
	{
		_gameOverGUIView.getPanelGO_One().SetActive(val);
		_gameOverGUIView.getPanelGO_Two().SetActive(val);
        _gameOverGUIView.getPanelGO_Three().SetActive(val);
	}
	
	public override void UpdateState ()
	{
		// do nothing
	}

	public void RemoveButtonHandlers()
	{
		_gameOverGUIView.RemoveButtonHandlers();
	}
	
	public void AddButtonHandlers()
	{
	}

	public void addPlayAgainButtonClickHandler(UIEventListener.VoidDelegate handler)
	{
		_gameOverGUIView.addPlayAgainButtonClickHandler(handler);
	}
	
	public void addShopButtonClickHandler(UIEventListener.VoidDelegate handler)
	{
		_gameOverGUIView.addShopButtonClickHandler(handler);
	}
	
	public void addAppsButtonClickHandler(UIEventListener.VoidDelegate handler)
	{
		_gameOverGUIView.addAppsButtonClickHandler(handler);
	}
	
	public void addTrophyButtonClickHandler(UIEventListener.VoidDelegate handler)
	{
		_gameOverGUIView.addTrophyButtonClickHandler(handler);
	}
	
	public void addHomeButtonClickHandler(UIEventListener.VoidDelegate handler)
	{
		_gameOverGUIView.addHomeButtonClickHandler(handler);
	}
	
	public void addOptionsButtonClickHandler(UIEventListener.VoidDelegate handler)
	{
		_gameOverGUIView.addOptionsButtonClickHandler(handler);
	}

	public void removeHomeButtonClickHandler(UIEventListener.VoidDelegate handler)
	{
		_gameOverGUIView.removeHomeButtonClickHandler(handler);
	}

	public void removePlayAgainButtonClickHandler(UIEventListener.VoidDelegate handler)
	{
		_gameOverGUIView.removePlayAgainButtonClickHandler(handler);
	}

	public void removeShopButtonClickHandler(UIEventListener.VoidDelegate handler)
	{
		_gameOverGUIView.removeShopButtonClickHandler(handler);
	}

	public void removeAppsButtonClickHandler(UIEventListener.VoidDelegate handler)
	{
		_gameOverGUIView.removeAppsButtonClickHandler(handler);
	}

	public void removeTrophyButtonClickHandler(UIEventListener.VoidDelegate handler)
	{
		_gameOverGUIView.removeTrophyButtonClickHandler(handler);
	}

	public GameObject getGameOverGUIGO()
	{
		return _gameOverGUIView.GameOverGuiGO; 
	}
	
	public override void Destroy()
	{
		// The view's root object is destroyed first, then this component, so the on-screen GUI
		// does not outlive its controller.
		UnityEngine.GameObject.Destroy(_gameOverGUIView.GameOverGuiGO);
		UnityEngine.GameObject.Destroy(this);
	}
	
}
