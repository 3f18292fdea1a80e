/*
 * Runs the in-game HUD for a multiplayer round. It builds a GameRunningHudMultiView, caches its
 * widgets once, and then on each UpdateState call advances the game timer, blood-point pop,
 * health-bar drain, booster countdown, combo expiry, off-screen enemy indicator and QTE gauge, all
 * with one cached frame delta. Initialize must run before any setter, because every setter uses
 * the cached widgets. setEnemyIndicatorTargetAndUser must be called before the first UpdateState,
 * since the indicator reads both transforms every frame. Outcomes leave through PlayerSignals:
 * enemy death when the bar empties, time-up, the QTE result and the end of the intro countdown.
 * The intro countdown chains MonoTimer ticks through onIntroTimerEnd until set_active_go starts
 * the game timer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameRunningHudMultiController : BasicController
{
	#region GameHud
    /// <summary>
    /// View that owns every HUD GameObject; it is created in InitHudView and queried by all the
    /// init methods.
    /// </summary>
    private GameRunningHudMultiView m_gamerunningHudMultiView;
	private Transform healthBar_Transform;
	private UIFilledSprite healthBar_ForegroundSprite;
	private UILabel health_amount;
	private bool healthBar_isAnimating;
	/// <summary>
	/// healthBar_cachedValue is the target fill that the bar drains toward, and
	/// healthBar_relativeSpeed is the drain rate in fill units per second, computed in
	/// setHealthBar.
	/// </summary>
	private float healthBar_cachedValue, healthBar_relativeSpeed;
	
	private UILabel gameTimer_Label;
	private Transform gameTimer_Transform;
	private bool gameTimer_isAnimating;
	/// <summary>
	/// Seconds remaining, parsed from the string given to setGameTimer and counted down only while
	/// _timerActive is true.
	/// </summary>
	private float gameTimer_timeLeft;
	
	private TransformAnimation bloodPoints_Animation;
	private UILabel bloodPoints_Label;
	private Transform bloodPoints_Transform;
	private bool bloodPoints_isAnimating;
	
	private Transform boosterTimer_Transform;
	private UIFilledSprite boosterTimer_ForegroundSprite;
	private UILabel booster_Label;
	private UISprite booster_sprite;
	private GameObject booster_button;
	private bool boosterTimer_isAnimating;
	/// <summary>
	/// boosterTimer_time is the boost duration and boosterTimer_timeAnimating is the time elapsed
	/// in the current boost; booster_cachedCount is the stock of boosts left, reduced by one each
	/// time a boost is enabled.
	/// </summary>
	private float boosterTimer_time, boosterTimer_timeAnimating, booster_cachedCount;
	private UISprite boosterMessage_Sprite;

	private string combo_spriteNamePrefix = "g_combo"; 
	private ScaleAnimation combo_ScaleAnim;
	private UISprite combo_Sprite;
	private Vector3 combo_sprite2Pos, combo_sprite2Scale, combo_sprite1Scale;
	private Transform combo_Transfrom;
	private UILabel combo_Label_count;
	private bool combo_isAnimating;
	private bool combo_inCombo, combo_greaterThan10;
	/// <summary>
	/// combo_Count is the current streak; combo_Max is the best streak that has ended so far.
	/// </summary>
	private int combo_Count, combo_Max;
	/// <summary>
	/// combo_Interval is the longest gap in seconds allowed between hits; combo_cachedTime is the
	/// time since the last hit.
	/// </summary>
	private float combo_Interval, combo_cachedTime;
	/// <summary>
	/// Read once per UpdateState, so every update step in a frame uses the same delta.
	/// </summary>
	private float _cachedDeltaTime;
	
	private Transform enemyIndicator_trans;
	private GameObject enemyIndicator_go;
	private UISprite enemyIndicator_sprite;
	private Transform enemyIndicator_targetTrans, enemyIndicator_userTrans;
	/// <summary>
	/// Half-angle in degrees around the user's forward direction inside which the indicator stays
	/// hidden.
	/// </summary>
	private float enemyIndicator_angleThreshold;
	private Vector3 enemyIndicator_DesiredPosition;
	private Quaternion enemyIndicator_DesiredRotation;
	private Color enemyIndicator_cachedColor;
	/// <summary>
	/// enemyIndicator_cachedLerpTime ping-pongs between 0 and 1 to drive the fade;
	/// enemyIndicator_lerpMultiplier is its direction, +1 or -1.
	/// </summary>
	private float enemyIndicator_cachedLerpTime, enemyIndicator_lerpMultiplier;
	private bool enemyIndicator_isAnimating;
	private float enemyIndicator_fadeSpeed;
	
	private MonoTimer _introTimer;
	private UILabel _introTimerNum;
	public GameObject _introTimeGO, _introTimerBG, _introTimerFrame;
	/// <summary>
	/// Step of the intro countdown, from 0 (stage label) through 5 ("Start") to 6 (closing).
	/// </summary>
	private int _introIndex;
	private string _stageNumberLabel;
	private FadeAnimation _introTimerFadeAnim;
	private ScaleAnimation _introTimerScaleAnim;
	private Vector3 scale = Vector3.zero;
	
	private GameObject qte_accGO;
	private Transform qte_accForegroundTrans, qte_accWinBackgroundTrans;
	[NonSerialized]
	public bool qte_isAnimating;
	private float qte_Time = 3.0f;
	private float qte_TimeAnimating;
	/// <summary>
	/// The gauge spans from -qte_accuracyThreshold to +qte_accuracyThreshold; qte_foregroundValue
	/// is the marker's 0..1 position along it, and qte_foreGroundDirection is +1 or -1.
	/// </summary>
	private float qte_accuracyThreshold, qte_foregroundValue = 1.0f, qte_foreGroundDirection;
	private float qte_speed = 5f;
	private float qte_cornerTimeAnimating;
	private float qte_timeAtCorner = 0.25f;
	/// <summary>
	/// While true the marker rests at an end of the gauge for qte_timeAtCorner seconds before
	/// moving again.
	/// </summary>
	private bool qte_inCorner;

	private ScaleAnimation qteB_scaleAnim;
	private FadeAnimation qteB_FadeAnim;
	private Transform qteB_trans;
	private Vector3 qteB_origSize;
	/// <summary>
	/// Control points for the Bezier path in updateQTEBonusAnimation.
	/// </summary>
	private List<Vector2> qteB_InterpolateCandidates = new List<Vector2>();
	private List<Vector3> qteB_ScaleBonuses;
	private List<Vector2> qteB_PosBonuses;
	private Vector2 qteB_originalPos;
	private float qteB_timeAnimating, qteB_animationTime = 0.3f;
	private UISprite qteB_sprite;
	private bool qteB_isAnimating;

	private UILabel ammoLeft_Label;
	private GameObject ammoLeft_KnifeLabelGO;
	private float ammo_LabelFontSize;
	private Vector3 ammo_originalPos;
	private UISprite ammo_Sprite;
	private GameObject ammo_GOContainer;

	private uv_offset _life_noiseOffset;
	#endregion

	private GameObject _gameHudGO;

	private UISprite stats_ChangeWeaponMessage_Sprite;

	public void Initialize(string time, string bloodPoints, float health, float boostTime, float boostCount, float comboInterval)
	{
		// The order matters: the view must exist before any widget is cached, the animations need
		// the cached blood-point and combo transforms, and setValues writes into labels cached
		// earlier.
		base.Initialize();

		InitHudView();
		initCacheHudComponents();
		initIntroTimerComponents();
		setTimers();
		InitAnimations();
		setValues(time, bloodPoints, health, boostTime, boostCount, comboInterval);
		_life_noiseOffset = m_gamerunningHudMultiView.getLifeNoise().GetComponent<uv_offset>();
	}
	/// <summary>
	/// Defaults: timer "0", full health 1, no boosts, and a combo interval of 0, which closes a
	/// combo on the first frame after a hit that has a positive delta.
	/// </summary>
	public void Initialize()
	{
		Initialize("0", "0", 1f, 0f, 0f, 0f);
	}

    private void InitHudView()
    {
        m_gamerunningHudMultiView = new GameRunningHudMultiView();
        m_gamerunningHudMultiView.CreateGUI();
		_gameHudGO = m_gamerunningHudMultiView.GamehudGO;
			// The center anchor component is switched off right after the GUI is built.
			m_gamerunningHudMultiView.getCenterAnchor().enabled = false;
    }

	private void addQTEListeners()
	{
	}

    public override void Destroy()
    {
    }

	/// <summary>
	/// initQTEComponents must run before initQTEBonusComponents, because the bonus setup reads
	/// qte_accForegroundTrans.
	/// </summary>
	private void initCacheHudComponents()
	{
		initHealthBarComponents();
		initGameTimerComponents();
		initBoosterComponents();
		initComboComponents();
		initEnemyIndicatorComponents();
		initQTEComponents();
		InitAmmoComponents();
		initBloodPointsComponents();
		initQTEBonusComponents();
	}
	
	private void initHealthBarComponents()
	{
		healthBar_Transform = m_gamerunningHudMultiView.getHealthBarGO().GetComponent<Transform>();
		healthBar_ForegroundSprite = m_gamerunningHudMultiView.getHealthBarForegroundGO().GetComponent<UIFilledSprite>();
		healthBar_isAnimating = false;
		healthBar_cachedValue = 0f;
		healthBar_relativeSpeed = 0f;
		health_amount = m_gamerunningHudMultiView.getHealthAmount();
	}
	
	private void initBloodPointsComponents()
	{
		bloodPoints_Transform = m_gamerunningHudMultiView.getBloodPointsGO().GetComponent<Transform>();
		bloodPoints_Label = m_gamerunningHudMultiView.getBloodPointsLabel();
		bloodPoints_isAnimating = false;
	}
	
	private void initGameTimerComponents()
	{
		gameTimer_Transform = m_gamerunningHudMultiView.getGameTimerGO().GetComponent<Transform>();
		gameTimer_Label = m_gamerunningHudMultiView.getGameTimerLabel();
		gameTimer_isAnimating = false;
	}
	
	private void initBoosterComponents()
	{
		boosterTimer_Transform = m_gamerunningHudMultiView.getBoosterTimerGO().GetComponent<Transform>();
		// The booster countdown stays hidden until setBoosterEnabled(true).
		boosterTimer_Transform.gameObject.SetActive(false);
		boosterTimer_ForegroundSprite = m_gamerunningHudMultiView.getBoosterTimerForegroundGO().GetComponent<UIFilledSprite>();
		boosterTimer_timeAnimating = 0f;
		booster_Label = m_gamerunningHudMultiView.getBoosterLabel();
		booster_button = m_gamerunningHudMultiView.getBoosterButton();
		booster_sprite = m_gamerunningHudMultiView.getBoosterButton().GetComponentInChildren<UISprite>();
		boosterMessage_Sprite = m_gamerunningHudMultiView.getBoosterTapMessageSprite();

		stats_ChangeWeaponMessage_Sprite = m_gamerunningHudMultiView.getStatsChangeWeaponTapMessageSprite();
	}
	
	private void initComboComponents()
	{
		combo_Transfrom = m_gamerunningHudMultiView.getComboGO().GetComponent<Transform>();
		combo_Label_count = m_gamerunningHudMultiView.getComboCountLabel();
		combo_Transfrom.gameObject.SetActive(false);
		
		combo_Sprite = m_gamerunningHudMultiView.getComboSpriteGO().GetComponent<UISprite>();
		// Captures the main combo sprite's scale and the template second sprite's position and
		// scale, then destroys the template; updateComboAnimation restores sprite1Scale when a
		// combo ends.
		combo_sprite1Scale = combo_Sprite.cachedTransform.localScale;
		combo_sprite2Pos = m_gamerunningHudMultiView.getTempComboSprite2GO().transform.localPosition;
		combo_sprite2Scale = m_gamerunningHudMultiView.getTempComboSprite2GO().transform.localScale;
		
		Destroy(m_gamerunningHudMultiView.getTempComboSprite2GO());
		
		combo_inCombo = false;
	}
	
	private void initEnemyIndicatorComponents()
	{
		enemyIndicator_go = m_gamerunningHudMultiView.getEnemyIndicatorContainerGO();
		enemyIndicator_trans = m_gamerunningHudMultiView.getEnemyIndicatorContainerGO().GetComponent<Transform>();
		enemyIndicator_sprite = m_gamerunningHudMultiView.getEnemyIndicatorSpriteGO().GetComponent<UISprite>();
		enemyIndicator_angleThreshold = 35f;
		// The layout pose becomes the base pose; updateEnemyIndicator scales and mirrors it from
		// here.
		enemyIndicator_DesiredPosition = enemyIndicator_trans.localPosition;
		enemyIndicator_DesiredRotation = enemyIndicator_trans.localRotation;
		// The visible colour is stored before the sprite is hidden with Color.clear, because the
		// fade interpolates between this colour and clear.
		enemyIndicator_cachedColor = enemyIndicator_sprite.color;
		enemyIndicator_cachedLerpTime = 0f;
		enemyIndicator_sprite.color = Color.clear;
		enemyIndicator_fadeSpeed = 2f;
	}

	private void InitAmmoComponents()
	{
		ammoLeft_Label = m_gamerunningHudMultiView.getStatsAmmoLeftLabel();
		ammoLeft_KnifeLabelGO = m_gamerunningHudMultiView.getAmmoLeftKnifeLabelGO();
		// The label's x scale is stored as its font size.
		ammo_LabelFontSize = ammoLeft_Label.cachedTransform.localScale.x;
		ammo_originalPos = ammoLeft_Label.cachedTransform.localPosition;;
		ammo_Sprite = m_gamerunningHudMultiView.getStatsAmmoLeftSprite();
		ammo_GOContainer = ammo_Sprite.cachedTransform.parent.gameObject;
	}

	private void initQTEComponents()
	{
		qte_accGO = m_gamerunningHudMultiView.getQTEAccuracyGaugeGO();
		qte_accGO.SetActive(false);
		qte_accForegroundTrans = m_gamerunningHudMultiView.getQTEAccuracyGaugeForegroundGO().transform;
		qte_accWinBackgroundTrans = m_gamerunningHudMultiView.getQTEAccuracyGaugeWinBackgroundGO().transform;
		// Half the background width, so a background of width 200 gives a gauge running from -100
		// to +100.
		qte_accuracyThreshold = m_gamerunningHudMultiView.getQTEAccuracyGaugeBackgroundGO().transform.localScale.x * 0.5f;
		qte_isAnimating = false;
		qte_Time = 3f;
		qte_foreGroundDirection = 1f;
		qte_foregroundValue = 0f;
		// 1 / 3 * 4 gives about 1.333 per second, so one sweep from 0 to 1 takes 0.75 s of scaled
		// time, plus the 0.25 s rest at each end.
		qte_speed = 1 / qte_Time * 4;
	}

	private void initQTEBonusComponents()
	{
		qteB_sprite = m_gamerunningHudMultiView.getQTEBonusSprite();
		qteB_trans = qteB_sprite.cachedTransform;
		qteB_origSize = qteB_trans.localScale;
		qteB_originalPos = qte_accForegroundTrans.localPosition;
		qteB_PosBonuses = new List<Vector2>();
		qteB_ScaleBonuses = new List<Vector3>();
		// Looks up one guide-line child for each of the enum values 0, 1 and 2, so each child must
		// be named exactly as that value's ToString.
		for(int i=0; i<3; i++)
		{
			QTEBonuseType type = (QTEBonuseType)i;
			Transform trans = m_gamerunningHudMultiView.getQTEBonusGuideLinesGO().transform.FindChild(type.ToString());
			qteB_PosBonuses.Add(trans.localPosition);
		}
		// The booster icon's scale is cut to 30%; the ammo and blood-point icon scales are taken
		// as they are.
		qteB_ScaleBonuses.Add(m_gamerunningHudMultiView.getBoosterButton().GetComponentInChildren<UISprite>().cachedTransform.localScale * 0.3f);
		qteB_ScaleBonuses.Add(m_gamerunningHudMultiView.getStatsAmmoLeftSprite().cachedTransform.localScale);
		qteB_ScaleBonuses.Add(m_gamerunningHudMultiView.getStatsBloodpointsSprite().cachedTransform.localScale);
		// The initial target is only a placeholder; startQTEBonusAnimation sets new from/to values
		// before each run.
		qteB_scaleAnim = ScaleAnimation.setAnimation(qteB_trans.gameObject, qteB_trans.localScale, qteB_ScaleBonuses[2], qteB_animationTime, 0f, 0f, false, null, null, null, false, false);
		qteB_FadeAnim = FadeAnimation.setAnimation(false, qteB_trans.gameObject, FadeType.FadeOut, qteB_animationTime);
		qteB_trans.gameObject.SetActive(false);
		qteB_isAnimating = false;
		qteB_timeAnimating = 0f;
	}

	private void initIntroTimerComponents()
	{
		_introTimerNum = m_gamerunningHudMultiView.getIntroTimerNum();
		_introTimeGO = m_gamerunningHudMultiView.getIntroTimerGO();
		_introTimerBG = m_gamerunningHudMultiView.getIntroTimerBG();
		_introTimerFrame = m_gamerunningHudMultiView.getIntroTimerFrame();
		// Prepares the frame's fade-in; setIntroAnimation is what starts it.
		setFadeInAnimation(_introTimerFrame, FadeType.FadeIn, 0.5f);
		Debug.Log(_introTimeGO);
	}

	public void setEnemyIndicatorActivity(bool val)
	{
		enemyIndicator_go.SetActive(val);
	}

	private void setTimers()
	{
		// A child GameObject carries the MonoTimer, so it is destroyed along with this
		// controller's GameObject.
		GameObject gobj = new GameObject();
		gobj.name = "GameHudTimers";
		gobj.transform.parent = this.gameObject.transform;
		_introTimer = gobj.AddComponent<MonoTimer>();
	}
	
	public void setValues(string time, string bloodPoints, float health, float boostTime, float boostCount, float comboInterval)
	{
		// Uses the no-animation setters so the initial values appear without pops or drains.
		setBloodPointsWithoutAnimation(bloodPoints);
		setHealthBarImmediate(health);
		setBoostTime(boostTime);
		setBoostCount(boostCount);
		setGameTimer(time);
		setComboInterval(comboInterval);
	}
	
	public void setBloodPointsWithoutAnimation(string val)
	{
		bloodPoints_Label.text = val;
	}

	public void setHealthAmount(int amount)
	{
		health_amount.text = amount.ToString();
	}

	
	public void setGameTimer(string lbl)
	{
		gameTimer_Label.text = lbl;
		// float.Parse uses the current culture and throws on text that is not a number; the
		// default "0" parses to 0.
		gameTimer_timeLeft = float.Parse(lbl, System.Globalization.NumberStyles.Float);
	}
	
	public void setBoostTime(float boostTime)
	{
		boosterTimer_time = boostTime;
	}

	public void setBoostCount(float boostCount)
	{
		// The "0" format rounds to a whole number, so 2.6 shows "3".
		booster_Label.text = boostCount.ToString("0");
		booster_cachedCount = boostCount;
	}
	
	public void setHealthBarImmediate(float val)
	{
		healthBar_ForegroundSprite.fillAmount = val;
	}

	public void setBoosterCount(float val)
	{
		
		// Only an exact zero switches to the disabled icon.
		if(val == 0)
			booster_sprite.spriteName = "g_icon_booster_disabled";
		else
			booster_sprite.spriteName = "g_icon_booster";
		booster_Label.text = val.ToString("0");
		booster_cachedCount = val;
	}

	public void setBoosterTapMessageActive(bool flag)
	{
		boosterMessage_Sprite.enabled = flag;
		if(flag)
		{
			PointAnimation.setAnimation(boosterMessage_Sprite.gameObject, 0.6f, new Vector3(0f, 50f, 0f), 2);
		}
		else
		{
			// Once the tap message is hidden, the booster button's collider is made 160 units tall
			// and re-centred.
			BoxCollider boxCol = booster_button.collider as BoxCollider;
			Vector3 size = boxCol.size;
			size.y = 160f;
			boxCol.size = size;
			boxCol.center = Vector3.zero;
		}
	}

	public void setStatsChangeWeaponMessageActive(bool flag)
	{
		stats_ChangeWeaponMessage_Sprite.enabled = flag;
		stats_ChangeWeaponMessage_Sprite.gameObject.SetActive(flag);
		if(flag)
		{
			PointAnimation.setAnimation(stats_ChangeWeaponMessage_Sprite.gameObject, 0.6f, new Vector3(0f, 50f, 0f), 2);
		}
	}

	public void setBoosterTime(float boostTime)
	{
		boosterTimer_time = boostTime;
	}
	
	public void setEnemyIndicatorTargetAndUser(Transform target, Transform user)
	{
		enemyIndicator_targetTrans = target;
		enemyIndicator_userTrans = user;
	}

	public void setStageLabel(string lbl)
	{
		_stageNumberLabel = lbl;
	}

	public void setAmmoLabel(string label)
	{
		ammoLeft_Label.text = label;
	}

	public void setAmmoSprite(GunType type)
	{
		string prefix = "g_icon_";
		// The sprite name is built from the enum name, so the atlas needs a "g_icon_" sprite for
		// each GunType.
		ammo_Sprite.spriteName = prefix + type.ToString();
		ammo_Sprite.MakePixelPerfect();
		// The knife shows its own label instead of an ammo count.
		setKnifeAmmoLabel(type == GunType.Knife);
	}

	private void setKnifeAmmoLabel(bool flag)
	{
		// The activeSelf checks call SetActive only when the state actually changes.
		if(flag)
		{
			if(ammoLeft_Label.gameObject.activeSelf)
				ammoLeft_Label.gameObject.SetActive(false);
			if(!ammoLeft_KnifeLabelGO.activeSelf)
				ammoLeft_KnifeLabelGO.SetActive(true);
		}
		else
		{
			if(!ammoLeft_Label.gameObject.activeSelf)
				ammoLeft_Label.gameObject.SetActive(true);
			if(ammoLeft_KnifeLabelGO.activeSelf)
				ammoLeft_KnifeLabelGO.SetActive(false);
		}
	}

	public void setHealthBlinkingAnimation(bool flag)
	{
		if(flag)
			BlinkingAnimation.setAnimation(healthBar_ForegroundSprite.gameObject, 8);
		else
		{
			BlinkingAnimation t;
			// Removing the BlinkingAnimation component is what stops the blinking.
			if((t = healthBar_ForegroundSprite.GetComponent<BlinkingAnimation>()) != null)
				Destroy(t);
		}
	}

	private void InitAnimations()
	{
		initBloodPointsAnimation();
		initComboAnimation();
	}

	private void initBloodPointsAnimation()
	{
		bloodPoints_Animation = new TransformAnimation(bloodPoints_Transform, 0.1f);
		bloodPoints_Animation.Initialize(bloodPoints_Transform, 0.2f);
		bloodPoints_Animation.addScaleAnimation(1.5f, 1f);
	}

	private void initComboAnimation()
	{
		// The combo box pops from 1.7x down to 1x over 0.2 s each time updateScoreSprite restarts
		// this animation.
		combo_ScaleAnim = ScaleAnimation.setAnimation(combo_Transfrom.gameObject, Vector2.one * 1.7f, Vector2.one, 0.2f, 0f, 0f, false, null, null, null, false, false);
	}

	public void resume()
	{
	}

	public void pause()
	{
	}

	private void addSignals()
	{
	}

	public void EnablePauseButtonClickHandler(bool flag, UIEventListener.VoidDelegate handler)
	{
		m_gamerunningHudMultiView.EnablePauseButtonClickHandler(flag, handler);
	}

	public void EnableBoosterButtonClickHandler(bool flag, UIEventListener.VoidDelegate handler)
	{
		m_gamerunningHudMultiView.EnableBoosterButtonClickHandler(flag, handler);
	}

	public void EnableQTEButtonClickHandler(bool flag, UIEventListener.VoidDelegate handler)
	{
		m_gamerunningHudMultiView.EnableQTEButtonClickHandler(flag, handler);
	}

	public void EnableChangeWeaponButtonClickHandler(bool flag, UIEventListener.VoidDelegate handler)
	{
		m_gamerunningHudMultiView.EnableChangeWeaponButtonClickHandler(flag, handler);
	}

	public void setHealthBar(float val)
	{
		healthBar_cachedValue = val;
		// The speed scales with the gap, so a drop takes about 0.2 s whatever its size: going from
		// 0.8 to 0.3 gives 2.5 per second, and 0.5 / 2.5 = 0.2 s. A value above the current fill
		// gives a negative speed, and updateHealthAnimation then ends on its next call without
		// raising the bar.
		healthBar_relativeSpeed = (healthBar_ForegroundSprite.fillAmount - val) * 5f;
		// The life-noise shader offset receives the target value at once, not the animated fill.
		_life_noiseOffset.xp = val;
		healthBar_isAnimating = true;
	}
	
	public void setBloodPointsLabel(string lbl)
	{
		bloodPoints_Label.text = lbl;
		bloodPoints_isAnimating = true;
		bloodPoints_Animation.startAnimation();
	}

	public void setBoosterEnabled(bool flag)
	{
		// Using the booster hides its tap message first.
		if(boosterMessage_Sprite.gameObject.activeSelf && boosterMessage_Sprite != null)
			setBoosterTapMessageActive(false);

		boosterTimer_Transform.gameObject.SetActive(flag);
		boosterTimer_isAnimating = flag;
		if(flag){
			// The stock is reduced before it is passed on, so a count of 2 shows "1", and a stock
			// that reaches 0 swaps in the disabled icon.
			setBoosterCount(booster_cachedCount -= 1);
		}
		boosterTimer_timeAnimating = 0f;
		// Each boost, or its end, restarts the countdown fill from empty.
		boosterTimer_ForegroundSprite.fillAmount = 0f;
	}
	
	public void setBoosterGOActive(bool val)
	{
		m_gamerunningHudMultiView.getBoosterGO().SetActive(val);
	}

	public void setComboInterval(float time)
	{
		combo_Interval = time;
	}

	/// <summary>
	/// The first hit shows the combo box and opens the window; every hit raises the streak and
	/// restarts the inactivity clock. Returns the new streak.
	/// </summary>
	public int setAddCombo()
	{
		if(!combo_Transfrom.gameObject.activeSelf){
			combo_Transfrom.gameObject.SetActive(combo_inCombo = true);
		}
		combo_Count++;
		combo_cachedTime = 0f;
		return combo_Count;
	}


	public void updateScoreSprite(int levelScore)
	{
			combo_Label_count.text = levelScore.ToString();
		combo_ScaleAnim.StartAnimation(true, 0f, false);
	}

	#region QTE
	public void setQTEOn(bool flag)
	{
		Debug.Log("QTE Started");
		qte_isAnimating = flag;
		qte_TimeAnimating = 0;
		qte_foregroundValue = 0;
		qte_accGO.SetActive(flag);
		// Starting in the corner makes the marker rest 0.25 s at the left edge before it moves.
		qte_inCorner = true;
		// Places the marker at the left end with a z of -2.
		qte_accForegroundTrans.localPosition = Vector3.left * qte_accuracyThreshold + Vector3.back * 2f;

	}

	/// <summary>
	/// Runs in two stages: first a grow from 10% to 80% of the pixel-perfect size with a fade-in
	/// over 0.3 s, then QTEBonusFirstTransitionFinished schedules the second stage. Passing false
	/// hides and stops it.
	/// </summary>
	public void startQTEBonusAnimation(bool flag, QTEBonuseType type = QTEBonuseType.Bloodpoints, string spriteName = null, System.Object classPtr = null, string callbackFcn = null)
	{
		qteB_isAnimating = flag;
		qteB_timeAnimating = 0f;
		qteB_trans.gameObject.SetActive(flag);
		if(flag)
		{
			qteB_sprite.spriteName = spriteName;
			qteB_sprite.MakePixelPerfect();
			// Captured after MakePixelPerfect, so both stages scale from the new sprite's native
			// size.
			qteB_cachedScale = qteB_trans.localScale;
			qteB_scaleAnim.setValues(qteB_cachedScale * 0.1f, qteB_cachedScale * 0.8f, 0.3f, 0f);
			qteB_scaleAnim.addCallBack(this, "QTEBonusFirstTransitionFinished");
			qteB_scaleAnim.StartAnimation(flag, 0f, false);

			qteB_FadeAnim.setValues(FadeType.FadeIn, 0.3f);
			qteB_FadeAnim.StartAnimation(flag, 0f);
			// The caller's callback is registered on the same scale animation, after the internal
			// one.
			if(classPtr != null && callbackFcn != null)
				qteB_scaleAnim.addCallBack(classPtr, callbackFcn);
		}
	}
	private Vector3 qteB_cachedScale = Vector3.zero;
	public void QTEBonusFirstTransitionFinished()
	{
		// Invoked by name 0.05 s later.
		Invoke("doSecondTransition", 0.05f);
	}

	private void doSecondTransition()
	{
		AudioReference.getInstance.playSFX(SFXType.SFX_Swish, 0f);
		// Second stage: grows from 0.8x to 3x while fading out over 0.25 s, with both animations
		// delayed by 0.15 s.
		qteB_scaleAnim.setValues(qteB_cachedScale * 0.8f, qteB_cachedScale * 3f, 0.25f, 0f);
		qteB_scaleAnim.addCallBack(this, "QTEBonusSecondTransitionFinished");
		qteB_scaleAnim.StartAnimation(true, 0.15f, false);

		qteB_FadeAnim.setValues(FadeType.FadeOut, 0.25f);
		qteB_FadeAnim.StartAnimation(true, 0.15f);

	}

	public void QTEBonusSecondTransitionFinished()
	{
		startQTEBonusAnimation(false);
	}
	public void startQTEResult()
	{
		qte_isAnimating = false;
		
		// The win zone is the win background's width divided by 2.5, so a width of 100 wins when
		// |x| < 40.
		float threshHold = qte_accWinBackgroundTrans.localScale.x / 2.5f;
		if(Mathf.Abs(qte_accForegroundTrans.localPosition.x) < threshHold) // win
		{
			PlayerSignals.qteDoneSignal.dispatch(QTEStatusType.Win);
		}
		else
		{
			PlayerSignals.qteDoneSignal.dispatch(QTEStatusType.Lose);
		}
		// Hides the gauge and puts the marker back at the left end.
		setQTEOn(false);
	}
	#endregion

	public override void UpdateState()
	{
		_cachedDeltaTime = Time.deltaTime;
		// The game timer runs only after the intro countdown has called set_active_go, or after
		// setTimerActive(true).
		if(_timerActive)
			updateGameTimer();
		
		#region HUD
		updateBloodPointsAnimation();
		updateHealthAnimation();
		updateBoostTimer();
		updateComboAnimation();
		updateEnemyIndicator();
		updateQTEAnimation();
		#endregion
	}

	private void updateQTEAnimation()
	{
		if(qte_isAnimating)
		{
			if(!qte_inCorner)
			{
				// Dividing by timeScale turns the elapsed time into unscaled seconds, so the 3 s
				// limit holds in real time under slow motion.
				qte_TimeAnimating += _cachedDeltaTime / Time.timeScale;
				if(qte_TimeAnimating <= qte_Time)
				{
					float zpos = qte_accForegroundTrans.localPosition.z;
					// Places the marker using the value from before this frame's step, keeping its
					// z.
					Vector3 pos = Vector3.right * Mathf.Lerp(-qte_accuracyThreshold, qte_accuracyThreshold, qte_foregroundValue);
					pos.z = zpos;
					qte_accForegroundTrans.localPosition = pos;
					qte_foregroundValue += qte_foreGroundDirection * _cachedDeltaTime * qte_speed;
					
					// At either end the direction flips, the value is clamped to 0 or 1, and a
					// rest at the end begins.
					if(qte_foregroundValue >= 1f || qte_foregroundValue <= 0f)
					{
						qte_foreGroundDirection = -qte_foreGroundDirection;
						qte_foregroundValue = qte_foregroundValue >= 1f ? 1f : 0f;
						qte_inCorner = true;
						qte_cornerTimeAnimating = 0f;
					}
				}
				else // lose
				{
					// Running out of time hides the gauge and reports TimeUp.
					setQTEOn(false);
					PlayerSignals.qteDoneSignal.dispatch(QTEStatusType.TimeUp);
				}
			}
			else
			{
				qte_cornerTimeAnimating += _cachedDeltaTime / Time.timeScale;
				if(qte_cornerTimeAnimating > qte_timeAtCorner)
					qte_inCorner = false;
			}
		}
	}

	private void updateQTEBonusAnimation()
	{
		if(qteB_isAnimating)
		{
			qteB_timeAnimating += _cachedDeltaTime / Time.timeScale;
			if(qteB_timeAnimating <= qteB_animationTime)
			{
				float t = qteB_timeAnimating / qteB_animationTime;
				// Moves along the Bezier curve through qteB_InterpolateCandidates, with t going
				// from 0 to 1 over qteB_animationTime.
				qteB_trans.localPosition = helper.apply_bezier_n(t, qteB_InterpolateCandidates);
			}
		}
	}

	private void updateBloodPointsAnimation()
	{
		if(bloodPoints_Animation != null)
		{
			if(bloodPoints_isAnimating)
            {
				bloodPoints_Animation.UpdateAnimation();
            }
		}
	}
	
	private void updateHealthAnimation()
	{
		if(healthBar_isAnimating)
		{
			// Drains while the fill is above both the target and zero; the last step can land
			// slightly below the target.
			if(healthBar_ForegroundSprite.fillAmount > healthBar_cachedValue && healthBar_ForegroundSprite.fillAmount > 0f)
			{
				healthBar_ForegroundSprite.fillAmount -= _cachedDeltaTime * healthBar_relativeSpeed;
			}
			else
			{
				// An emptied bar dispatches enemyDeathSignal and is pinned at exactly 0.
				if(healthBar_ForegroundSprite.fillAmount <= 0){
					Debug.Log("EnemyDeathSignal");
					PlayerSignals.enemyDeathSignal.dispatch();
					healthBar_ForegroundSprite.fillAmount = 0f;
				}
				healthBar_isAnimating = false;// end animation
			}
		}
	}
	
	private void updateGameTimer()
	{
		// Once the time reaches zero, gameOverTimeElapsed is dispatched on every frame for as long
		// as the timer stays active.
		if(gameTimer_timeLeft > 0f)
		{
			gameTimer_timeLeft -= _cachedDeltaTime;
			// Rounds for display, so 4.6 shows "5".
			gameTimer_Label.text = gameTimer_timeLeft.ToString("0");
		}
		else
		{
			PlayerSignals.gameOverTimeElapsed.dispatch();
		}
	}
	
	private void updateBoostTimer()
	{
		if(boosterTimer_isAnimating)
		{
			// The fill rises from 0 to 1 as elapsed time approaches the duration; with a 5 s boost
			// the fill is 0.5 after 2.5 s. A duration of 0 ends the boost on the first update.
			if(boosterTimer_time > boosterTimer_timeAnimating)
			{
				boosterTimer_timeAnimating += _cachedDeltaTime;
				boosterTimer_ForegroundSprite.fillAmount = boosterTimer_timeAnimating / boosterTimer_time;
			}
			else
			{
				setBoosterEnabled(false);
			}
		}
	}
	
	private void updateComboAnimation()
	{
		if(combo_inCombo)
		{
			combo_cachedTime += _cachedDeltaTime;
			// When the gap passes the interval, the streak is recorded if it is the best, the box
			// is hidden, and the count and sprite are reset to the first combo image.
			if(combo_cachedTime > combo_Interval)
			{
				combo_Max = combo_Max < combo_Count ? combo_Count : combo_Max;
				combo_Transfrom.gameObject.SetActive(combo_inCombo = false);
				combo_Count = 0;
				combo_greaterThan10 = false;
				combo_Sprite.spriteName = combo_spriteNamePrefix + "1";
				combo_Sprite.cachedTransform.localPosition = Vector3.zero;
				combo_Sprite.cachedTransform.localScale = combo_sprite1Scale;
			}
		}
	}
	
	private void updateEnemyIndicator()
	{
		float angle = getAngleBetweenCharacters();
		
		if(Mathf.Abs(angle) > enemyIndicator_angleThreshold)
		{
			if(!enemyIndicator_isAnimating)
			{
				enemyIndicator_cachedLerpTime = 0f;
				enemyIndicator_lerpMultiplier = 1f;
				enemyIndicator_isAnimating = true;
			}
			// The indicator sits at 1.9x the base position; a positive angle (target to the user's
			// right) keeps that side, and a negative one mirrors it.
			enemyIndicator_trans.localPosition = enemyIndicator_DesiredPosition * (angle > 0f ? 1.9f : -1.9f);
			enemyIndicator_trans.localRotation = angle < 0 ? Quaternion.identity : enemyIndicator_DesiredRotation;
			
			// Ping-pongs the fade, so at fadeSpeed 2 each fade out or in takes about 0.5 s.
			if(enemyIndicator_cachedLerpTime >= 1f)
				enemyIndicator_lerpMultiplier = -1f;
			else if(enemyIndicator_cachedLerpTime <= 0f)
				enemyIndicator_lerpMultiplier = 1f;
			enemyIndicator_cachedLerpTime += enemyIndicator_lerpMultiplier * _cachedDeltaTime * enemyIndicator_fadeSpeed;
			enemyIndicator_sprite.color = Color.Lerp(enemyIndicator_cachedColor, Color.clear, enemyIndicator_cachedLerpTime);
		}
		else
		{
			// With the target inside the cone the indicator is hidden, and the next exit starts a
			// fresh fade.
			enemyIndicator_sprite.color = Color.clear;
			enemyIndicator_isAnimating = false;
			enemyIndicator_cachedLerpTime = 0f;
		}
	}

	public void setGameHudAlpha(float val)
	{
		_gameHudGO.GetComponent<UIPanelAlpha>().alpha = val;
	}
	public void setActive(bool flag)
	{
		m_gamerunningHudMultiView.GamehudGO.SetActive(flag);
	}

	public void setAlpha(float val)
	{
		_gameHudGO.GetComponent<UIPanelAlpha>().alpha = val;
	}
	
	public void setTimerActive(bool flag)
	{
		_timerActive = flag;
	}
	
	public float getTimeLeft()
	{
		return gameTimer_timeLeft;
	}
	
	public float getMaxCombo()
	{
		return Mathf.Max(combo_Max, combo_Count);
	}
    public UILabel getLabelName()
    {
        return m_gamerunningHudMultiView.getNameLabel();
    }
	#region private
	private float getAngleBetweenCharacters()
	{
		Vector3 dirToEnemy = enemyIndicator_targetTrans.position - enemyIndicator_userTrans.position;
		// Vector3.Angle is unsigned, from 0 to 180; the sign comes from the cross product's y, so
		// a target to the right gives a positive angle and one to the left a negative angle.
		float angle = Vector3.Angle(enemyIndicator_userTrans.forward, dirToEnemy);
		
		Vector3 cross = Vector3.Cross(enemyIndicator_userTrans.forward, dirToEnemy);
		if(cross.y < 0)
			angle = -angle;
		return angle;
	}

	public void PauseInitialTimer(bool value)
	{
		_introTimer.isEnabled = !value;
		// Pauses only the fade animation most recently created by setFadeInAnimation.
		_introTimerFadeAnim.paused = value;
	}

	private bool _timerActive = false;
	public void setInitialTimer()
	{
		// Each tick of the 0.7 s timer advances the countdown through onIntroTimerEnd.
		_introTimer.timeSignal.add(onIntroTimerEnd);
		startIntroTimer();
		setIntroAnimation();
	}

	private void startIntroTimer()
	{
		Debug.Log(_introIndex);
		_introTimer.hasDispatched = false;
		_introTimer.setTimer(0.7f);
		_introTimer.isEnabled = true;
			scale = _introTimerNum.gameObject.transform.localScale;
		// Steps 1 to 5 also play the pop animation; step 0 only shows the stage label.
		switch(_introIndex)
		{
			case 0:
				_introTimerNum.text = _stageNumberLabel;
			break;
			case 1:
				_introTimerNum.text = "Ready";
				playAnimation();
			break;
			case 2:
			_introTimerNum.text = "3";
			playAnimation();
			break;
			case 3:
				_introTimerNum.text = "2";
			playAnimation();
			break;
			case 4:
				_introTimerNum.text = "1";
			playAnimation();
			break;
			case 5:
				_introTimerNum.text = "Start";
				playAnimation();
			break;
		}
	}

	private void onIntroTimerEnd (object obj)
	{
		_introIndex ++;
		_introTimer.resetTimer();
		_introTimer.enabled = true;
		
		switch(_introIndex)
		{
			// At step 6 the frame fades out and the text grows to 2x with a z of -1; set_active_go
			// runs 0.3 s later. The startIntroTimer call below still restarts the timer, but no
			// step 6 case changes the text, and set_active_go then disables the timer.
			case 6:
			setFadeInAnimation(_introTimerFrame, FadeType.FadeOut, 0.3f);
			setScaleAnimation(_introTimerNum.gameObject, scale , scale * 2f + Vector3.back, 0.4f);
			_introTimerFadeAnim.StartAnimation(true, 0f);
			_introTimerScaleAnim.StartAnimation(true, 0f, false);
			static_coroutine.getInstance.DoReflection(this, "set_active_go", null, 0.3f);
			break;
		}
		startIntroTimer();
	}

	private void setIntroAnimation()
	{
		// The background is hidden before the frame's fade-in prepared at init is started.
		_introTimerBG.SetActive(false);
		_introTimerFadeAnim.StartAnimation(true, 0f);
		
	}
	#endregion

	private void playAnimation()
	{
		setFadeInAnimation(_introTimerNum.gameObject, FadeType.FadeIn, 0.1f);
		setScaleAnimation(_introTimerNum.gameObject, scale * 2, scale, 0.2f);
		_introTimerFadeAnim.StartAnimation(true, 0f);
		_introTimerScaleAnim.StartAnimation(true, 0f, false);
		// Beeps begin at step 2 ("3") and are delayed 0.1 s to match the pop.
		if(_introIndex > 1)
			static_coroutine.getInstance.DoReflection(this, "play_sound", null, 0.1f);
	}

	public void play_sound()
	{
		// Step 5 ("Start") plays the start beep instead of a plain beep.
		if(_introIndex == 5)
			AudioReference.getInstance.playSFX(SFXType.SFX_Countdown_Beep_Start, 0f);
		else
			AudioReference.getInstance.playSFX(SFXType.SFX_Countdown_Beep, 0f);
	}

	public void set_active_go()
	{
		// Starts the game timer, reports the end of the countdown, unhooks the tick handler and
		// resets the step to 0, so a later setInitialTimer begins again from the stage label.
		_timerActive = true;
		PlayerSignals.initialGameCountDownTimerEnd.dispatch();
		_introTimer.timeSignal.remove(onIntroTimerEnd);
		_introTimer.isEnabled = false;
		_introIndex = 0;
		_introTimeGO.SetActive(false);
	}

	private void setFadeInAnimation(GameObject target, FadeType type, float time)
	{
		// Each call replaces _introTimerFadeAnim, so later calls to StartAnimation or pause act on
		// the newest target.
		_introTimerFadeAnim = FadeAnimation.setAnimation(false, target, type, time, Color.clear, null, null);
	}

	private void setScaleAnimation(GameObject target, Vector3 scaleFrom, Vector3 scaleTo, float time)
	{
		// Only the x and y of scaleFrom are passed on.
		_introTimerScaleAnim = ScaleAnimation.setAnimation(target, new Vector2(scaleFrom.x, scaleFrom.y), scaleTo, time);
	}
}
