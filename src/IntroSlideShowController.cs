/*
 * Runs the intro slide show with the first two child sprites stacked on each other. The front
 * sprite fades from alpha 1 to 0; when that ends it gets the next image, drops behind, and the
 * other sprite comes forward. UpdateState drives both the wait of _timePerSlide seconds between
 * slides and the current fade. When the images or the atlases run out, the finished signal is
 * dispatched.
 */
using UnityEngine;
using System.Collections.Generic;

public class IntroSlideShowController : BasicController
{
	private IntroSlideShowView m_slideShowView;
	private List<UIAtlas> cached_atlasList = new List<UIAtlas>();
	private UISlicedSprite cached_currfadeOutSprite;
	private TransformAnimation cached_currAlphaAnimation;
	private float _timePerSlide = 1.0f;
	private List<UISlicedSprite> _spriteList;
	private List<TransformAnimation> _animList;
	private int _index;
	
	private string _imageSpriteSubstringName;
	private string _imageVersion;
	private int _imageSpriteIndex;
	
	private int _currAtlasInd;
	private UIAtlas cached_currentAtlas;
	private int _currAtlasSpriteCount;
	private int _spriteOnNewAtlasCount;

	private bool _startWaiting;
	private float _timeWaiting;

	private float _cachedDeltaTime;
    private IntroSlideShowType _introVersion;
	
	private bool _isFinished;
	

	public override void Initialize()
	{
		Initialize(IntroSlideShowType.Clean);
	}
	
	public void Initialize(IntroSlideShowType version)
	{
		base.Initialize();
        _introVersion = version;
		InitView(); 
		InitValues();
		InitSlideShowImages();
		InitCacheComponents();
	}
	
	public override void UpdateState()
	{
		_cachedDeltaTime = Time.deltaTime;
		updateWaiting();
		updateAnimation();
	}
	
	private void InitView() 
	{
		m_slideShowView = new IntroSlideShowView();
		m_slideShowView.CreateGUI();
	}
	
	/// <summary>
	/// GetComponentsInChildren includes the parent itself, so it is skipped; each child gets a 1.5
	/// second alpha fade that calls back SlideAnimationFinished, and its sprite takes the next
	/// image name, so the first children show images 1, 2 and so on.
	/// </summary>
	private void InitSlideShowImages()
	{
		_spriteList = new List<UISlicedSprite>();
		_animList = new List<TransformAnimation>();
		Transform[] allChildTransform = m_slideShowView.getSlideShowImagesGO().GetComponentsInChildren<Transform>();

		for(int i=0; i<allChildTransform.Length; i++)
		{
			if(allChildTransform[i]==m_slideShowView.getSlideShowImagesGO().transform)
			{
				continue;
			}
			TransformAnimation anim = new TransformAnimation(allChildTransform[i], 1.5f);
			anim.Initialize(allChildTransform[i], 1.5f);
			anim.addAlphaAnimation(1,0);
			anim.addCallBack(this, "SlideAnimationFinished", null);
			_animList.Add(anim);
			
			UISlicedSprite sprite = allChildTransform[i].GetComponent<UISlicedSprite>();

			sprite.spriteName = getNextSpriteName();

			_spriteList.Add(sprite);
		}
	}

	private void InitCacheComponents()
	{
		cached_atlasList = m_slideShowView.getAtlasList();
		cached_currentAtlas = cached_atlasList[_currAtlasInd];
	}
	
	private void InitValues()
	{
        _imageVersion = Cast.enumToStr(typeof(IntroSlideShowType), _introVersion);
		_imageSpriteSubstringName = "iss_";
		_imageSpriteIndex = 0;
		_currAtlasSpriteCount = 0;
		_currAtlasInd = 0;
	}
	
	public void AddSkipButtonClickHandler(UIEventListener.VoidDelegate handler)
	{
		m_slideShowView.AddSkipButtonClickHandler(handler);
	}
	
	public void RemoveButtonHandlers()
	{
		m_slideShowView.RemoveButtonHandlers();
	}
	
	public void SlideAnimationFinished()
	{
		Debug.Log("Slide Animation Finished");
		
		_startWaiting = true;
		_timeWaiting = 0;
		string imageName = getNextSpriteName();
		
		// Once the name for image 8 has been produced the show is marked finished, so it ends
		// after the next wait instead of fading again.
		if(_imageSpriteIndex >7)
		{
			_isFinished = true;
		}
		
		// A name missing from the current atlas either ends the show, when this is the last atlas,
		// or moves this sprite to the next atlas; the shared current atlas advances only after
		// every sprite in the list has moved.
		if(cached_currentAtlas.GetSprite(imageName)==null)
		{
			// Atlas replacement
			if(cached_atlasList.Count==_currAtlasInd + 1)
			{
				_isFinished = true;
			}
			else
			{
				_spriteOnNewAtlasCount++;


				int atlasidx = _currAtlasInd+1;
				_spriteList[_index].atlas = cached_atlasList[atlasidx];

				if(_spriteOnNewAtlasCount==_spriteList.Count)
				{
					_currAtlasInd++;
					cached_currentAtlas = cached_atlasList[_currAtlasInd];
					_spriteOnNewAtlasCount = 0;
				}
			}
		}
		
		_spriteList[_index].spriteName = imageName;
		
		// The refilled sprite drops one depth step, its alpha is reset, and _index toggles between
		// 0 and 1 to bring the other sprite forward.
		_spriteList[_index].depth--;

		_animList[_index].resetToOriginalAlpha();
		_index = (_index==0) ? 1 : 0;
		_spriteList[_index].depth++;
	}
	
	private void MoveToNextSlide()
	{
		_animList[_index].startAnimation();
	}
	
	private void updateWaiting()
	{
		// Accumulates frame time until _timePerSlide is reached, then starts the front sprite's
		// fade, or dispatches the finished signal once the show is finished.
		if(_startWaiting)
		{
			if(_timeWaiting < _timePerSlide)
			{
				_timeWaiting += _cachedDeltaTime;
			}
			else
			{	
				if(!_isFinished)
				{
					MoveToNextSlide();
					_startWaiting = false;
				}
				else
				{
					PlayerSignals.IntroSlideShowFinished.dispatch();
				}
			}
		}
	}
	
	private void updateAnimation()
	{
		_animList[_index].UpdateAnimation();
	}
	
	private string getNextSpriteName()
	{
		_imageSpriteIndex++;
		// Indices 5 and 7 add 2 to the count and get "_" plus the version string appended; index 5
		// gives "iss_5_" followed by the version, while index 4 gives "iss_4".
		_currAtlasSpriteCount += (_imageSpriteIndex==5 || _imageSpriteIndex == 7) ? 2 : 1;

        string spriteName = _imageSpriteSubstringName + _imageSpriteIndex.ToString() + ((_imageSpriteIndex == 5 || _imageSpriteIndex == 7) ? "_" + _imageVersion : string.Empty);
		Debug.Log(spriteName);
		
		return spriteName;
	}
	
	public void StartSlideShow()
	{
		_startWaiting = true;
	}
	
	public override void Destroy()
	{
		GameObject.Destroy(this);
		GameObject.Destroy(m_slideShowView.IntroSlideShowGO);
	}
}
