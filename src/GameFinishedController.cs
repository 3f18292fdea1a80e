/*
 * Drives the game-finished screen by fading the background sprite's color over time. The view is
 * built with the continue button and credits hidden. Each UpdateState call advances whichever fade
 * is running by the frame time. startFadeInAnimation blends from clear to the sprite's original
 * color. startFadeToBlackAnimation blends from that color to black, and when it ends it reveals
 * the continue button and the credits. Both fades share one elapsed-time counter, so starting
 * either one resets the progress of the other.
 */
using UnityEngine;

public class GameFinishedController : BasicController {
	
	private GameFinishedView m_gameFinishedView; 
	
	private UISlicedSprite _cachedBackgroundSprite;
	private Color _cachedBackgroundColor;
	
	private bool _isFadeInAnimating;
	private bool _isFadeToBlackAnimating;
	
	/// <summary>
	/// _timeAnimation is the fade length in seconds and _timeAnimating is the elapsed time. The
	/// elapsed time goes straight into Color.Lerp as its blend factor, so a fade reaches its end
	/// color exactly at the end of the length only because the length is 1.
	/// </summary>
	private float _timeAnimation;
	private float _timeAnimating;
	
	public override void Initialize()
	{
		base.Initialize();
		InitView();
		InitCacheComponents();
	}
	
	private void InitView()
	{
		m_gameFinishedView = new GameFinishedView();
		m_gameFinishedView.CreateGUI();
		
		m_gameFinishedView.getContinuebuttonGO().SetActive(false);
		m_gameFinishedView.getDevNamesGO().SetActive(false);
	}
	
	private void InitCacheComponents()
	{
		_cachedBackgroundSprite = m_gameFinishedView.getBackgroundGO().GetComponent<UISlicedSprite>();
		_cachedBackgroundColor = _cachedBackgroundSprite.color;
		
		_isFadeInAnimating = false;
		_isFadeToBlackAnimating = false;
		
		_timeAnimation = 1f;
	}
	
	public void EnableContinueButtonClickHandler(bool flag, UIEventListener.VoidDelegate handler)
	{
		m_gameFinishedView.EnableContinueButtonClickHandler(flag, handler);
	}
	
	public override void UpdateState ()
	{
		updateFadeAnimations();
	}
	
	private void updateFadeAnimations()
	{
		if(_isFadeInAnimating)
		{
			_timeAnimating += Time.deltaTime;
			
			if(!isFinishedAnimating())
			{
				_cachedBackgroundSprite.color = Color.Lerp(Color.clear, _cachedBackgroundColor, _timeAnimating);
			}
			else
			{
				_isFadeInAnimating = false;
				_timeAnimating = 0f;
			}
		}
		
		if(_isFadeToBlackAnimating)
		{
			_timeAnimating += Time.deltaTime;
			
			if(!isFinishedAnimating())
			{
				_cachedBackgroundSprite.color = Color.Lerp(_cachedBackgroundColor, Color.black, _timeAnimating);
			}
			else
			{
				_isFadeToBlackAnimating = false;
				_timeAnimating = 0f;
				
				m_gameFinishedView.getContinuebuttonGO().SetActive(true);
				m_gameFinishedView.getDevNamesGO().SetActive(true);
			}
		}
	}
	
	private bool isFinishedAnimating()
	{
		return _timeAnimation < _timeAnimating;
	}
	
	public void startFadeInAnimation()
	{
		_timeAnimating = 0f;
		_isFadeInAnimating = true;
	}
	
	public void startFadeToBlackAnimation()
	{
		_timeAnimating = 0f;
		_isFadeToBlackAnimating = true;
	}
	
	public override void Destroy()
	{
		UnityEngine.GameObject.Destroy(this);
	}
}
