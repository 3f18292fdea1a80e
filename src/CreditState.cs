/*
 * Shows the credits as a stacked state. OnStart builds a CreditView and fades its panel in, and
 * the back button is wired up only when that fade's callback fires. Pressing back unhooks the
 * buttons and fades the panel out, after which the same callback pops this state. OnPause and
 * OnResume detach and reattach the back handler.
 */
using UnityEngine;

public class CreditState : BasicGameState
{
	private const float FADEINOUT_INTERVAL = 0.5f;
	
	private FadeAnimation _panelFadeAnimation;
	private FadeType _panelFadeType;
	
	private CreditView _creditView;

	private UIDraggablePanel _panel;

	public CreditState(GameStateManager stateManager, PlayerDataController dataController) : base(stateManager, dataController)
	{
	}
	
	public override void OnStart()
	{
		InitializeState();		
	}
	
	public override void OnUpdate()
	{
	}
	
	public override void OnPause()
	{
		RemoveListeners();
	}
	
	public override void OnResume()
	{
		AddListeners();		
	}
	
	public override void OnEnd()
	{
		CleanUpState();		
	}	

	protected void AddListeners()
	{
		_creditView.AddBackClickHandler(OnClickBack);		
	}
	
	protected void RemoveListeners ()
	{
		_creditView.RemoveButtonHandlers();		
	}
	
	protected void CleanUpState()
	{
		RemoveListeners();
		
		GameObject.Destroy (_creditView.GUIObject);
	}
	
	private void InitializeState()
	{
		_creditView = new CreditView();
		_creditView.CreateGUI();
	
		_panelFadeAnimation = FadeAnimation.setAnimation(true, _creditView.GetCreditPanel(), 
		                                                 _panelFadeType = FadeType.FadeIn, FADEINOUT_INTERVAL,
		                                                 Color.clear, this, "panelFadeInOutAnimationFinished");
	}	

	/// <summary>
	/// Called by name from the fade animation; _panelFadeType records which direction just ended,
	/// because one callback serves both.
	/// </summary>
	public void panelFadeInOutAnimationFinished()
	{
		if(_panelFadeType == FadeType.FadeIn)
		{
			AddListeners();
		}
		else
		{
			mStateManager.PopState();
		}
	}
	
	/// <summary>
	/// Handlers are removed first so further clicks are not handled while the fade-out runs.
	/// </summary>
	private void OnClickBack (GameObject go)
	{
		RemoveListeners();

		_panelFadeAnimation.setValues(_panelFadeType = FadeType.FadeOut, FADEINOUT_INTERVAL);
		_panelFadeAnimation.StartAnimation(true, 0);
	}
}
