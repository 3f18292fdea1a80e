/*
 * Loads the game HUD prefab once in CreateGUI and registers over thirty of its child objects by
 * slash-separated hierarchy paths through the CommonView helpers AddButton and AddLabel. Getters
 * later fetch those objects, their labels and their sprites with the same path constants.
 * CreateGUI must run before any getter or click toggle, because GamehudGO is assigned there and
 * each path a getter uses is registered there. Inside CreateGUI, buttons are registered first,
 * then the center anchor, then labels, and localization runs last. The Enable methods attach or
 * detach click handlers for the pause, booster, QTE and stats objects on demand.
 */
using UnityEngine;

public class GameRunningHudMultiView : CommonView {
	
#region References to prefab components

	/// <summary>
	/// CreateGUI passes this path to LoadGUI; each other constant here is a hierarchy path inside
	/// that prefab, and each of them starts at its Camera child.
	/// </summary>
	private const string PREFAB_NAME = "Prefabs/GUI/GameHud";
	private const string PANEL_NAME = "Camera/Anchor/Panel";
	private const string CENTER_PART = "Camera/Anchor/Panel/CenterPart";
	private const string LEFT_PART = "Camera/Anchor/Panel/LeftPart";
	private const string RIGHT_PART = "Camera/Anchor/Panel/RightPart";
	private const string TOP_PART = "Camera/Anchor/Panel/TopPart";
	private const string BOTTOM_PART = "Camera/Anchor/Panel/BottomPart";
	private const string TOP_RIGHT_PART = "Camera/Anchor/Panel/TopRightPart";
	private const string TOP_LEFT_PART = "Camera/Anchor/Panel/TopLeftPart";
	private const string BUTTON_PAUSE = "Camera/Anchor/Panel/TopLeftPart/PauseButton";
	
	private const string LABEL_NAME = "Camera/Anchor/Panel/BottomPart/Name";
	
		//Left Side Items
	private const string BTN_STATS_NAME = "Camera/Anchor/Panel/BottomPart/Stats";
		/// <summary>
		/// Child paths are built by concatenating onto their parent constant, so this one becomes
		/// "Camera/Anchor/Panel/BottomPart/Stats/TapMessage"; changing a parent constant moves
		/// every path built on it.
		/// </summary>
		private const string SPRITE_STATS_MESSAGE = BTN_STATS_NAME + "/TapMessage";
		private const string GO_AMMOLEFT = BTN_STATS_NAME + "/AmmoLeft";
			/// <summary>
			/// Three levels deep: "Camera/Anchor/Panel/BottomPart/Stats/AmmoLeft/Label". It is
			/// registered as a label, while its siblings Sprite and knifeLabel are registered as
			/// buttons.
			/// </summary>
			private const string LABEL_AMMOLEFT = GO_AMMOLEFT + "/Label";
			private const string SPRITE_AMMOLEFT = GO_AMMOLEFT + "/Sprite";
			private const string GO_AMMO_KNIFELABEL = GO_AMMOLEFT + "/knifeLabel";
		private const string GO_BLOODPOINTS = BTN_STATS_NAME + "/BloodPoints";
			private const string SPRITE_BLOODPOINTS = GO_BLOODPOINTS + "/Sprite";		
	
	//Center Items
	private const string GO_HEALTHBAR = "Camera/Anchor/Panel/TopPart/HealthBar";
		private const string GO_HEALTHBAR_FOREGROUND = GO_HEALTHBAR + "/Foreground";
		/// <summary>
		/// Public, unlike the other paths, so code outside this class can name the lifenoise node
		/// under the health bar; getLifeNoise returns the object registered for it.
		/// </summary>
		public const string PLANE_BG_LIFENOISE = GO_HEALTHBAR + "/lifenoise";
	
	//Right Side
	private const string GO_GAMETIMER = BTN_STATS_NAME + "/GameTimer";
		/// <summary>
		/// GO_GAMETIMER is built on BTN_STATS_NAME, so the timer and this sprite resolve under
		/// "Camera/Anchor/Panel/BottomPart/Stats/GameTimer", inside the object that
		/// EnableChangeWeaponButtonClickHandler targets.
		/// </summary>
		private const string SPRITE_GAMETIMER = GO_GAMETIMER + "/Sprite";
	
	/// <summary>
	/// The booster timer sits under BottomPart, while the booster container, its button and its tap
	/// message sit under CenterPart.
	/// </summary>
	private const string GO_BOOSTER_TIMER = "Camera/Anchor/Panel/BottomPart/BoosterTimer";
		private const string GO_BOOSTER_TIMER_FOREGROUND = GO_BOOSTER_TIMER + "/Foreground";	
	
	private const string GO_BOOSTER = "Camera/Anchor/Panel/CenterPart/Booster";
		/// <summary>
		/// Click target for EnableBoosterButtonClickHandler; LABEL_BOOSTER is its child, giving
		/// ".../CenterPart/Booster/Button/Label".
		/// </summary>
		private const string BUTTON_BOOSTER = GO_BOOSTER + "/Button";
			private const string LABEL_BOOSTER = BUTTON_BOOSTER + "/Label";
		private const string SPRITE_BOOSTER_MESSAGE = GO_BOOSTER + "/TapMessage";

	//Labels   ------------
	private const string LABEL_TIMER = GO_GAMETIMER + "/Label";
	private const string LABEL_BLOODPOINTS = GO_BLOODPOINTS + "/Label";
	private const string LABEL_HEALTH_AMOUNT = GO_HEALTHBAR + "/HealthAmount";
	
	/// <summary>
	/// The combo group lives at "TopRightPart/Score", and its counter label is nested two levels
	/// down under "Label/Counter", not directly under Label.
	/// </summary>
	private const string GO_COMBO_SKILLZ = "Camera/Anchor/Panel/TopRightPart/Score";
		private const string LABEL_COMBO_COUNT_SKILLZ = GO_COMBO_SKILLZ + "/Label/Counter";
		private const string GO_SPRITE_COMBO_SKILLZ = GO_COMBO_SKILLZ + "/Sprite";
		/// <summary>
		/// Read only through getTempComboSprite2GO, which checks whether this object has already
		/// been destroyed before returning it.
		/// </summary>
		private const string GO_TEMP_SPRITE2_COMBO_SKILLZ = GO_COMBO_SKILLZ + "/Sprite2";
	
	private const string GO_CONTAINER_ENEMYINDICATOR = "Camera/Anchor/Panel/CenterPart/EnemyIndicator";
		private const string GO_SPRITE_ENEMYINDICATOR = GO_CONTAINER_ENEMYINDICATOR + "/Sprite";
	
	/// <summary>
	/// The gauge, its three layers and its button are all registered as buttons; only BTN_QTE is
	/// the target of EnableQTEButtonClickHandler.
	/// </summary>
	private const string GO_QTE_ACCURACYGAUGE = "Camera/Anchor/Panel/CenterPart/QTEAccuracyGauge";
		private const string GO_QTE_FOREGROUND = GO_QTE_ACCURACYGAUGE + "/Foreground";	
		private const string GO_QTE_BACKGROUND = GO_QTE_ACCURACYGAUGE + "/Background";	
		private const string GO_QTE_WINBACKGROUND = GO_QTE_ACCURACYGAUGE + "/WinBackground";	
		private const string BTN_QTE = GO_QTE_ACCURACYGAUGE + "/Button";
	
	/// <summary>
	/// Written as full literals rather than built from GO_INITIALTIMER, so these three paths must
	/// be kept in step with the IntroTimer path by hand.
	/// </summary>
	private const string LABEL_INITIALTIMER_NUM = "Camera/Anchor/Panel/CenterPart/IntroTimer/DisplayNum";
	private const string GO_INITIALTIMER = "Camera/Anchor/Panel/CenterPart/IntroTimer";
		private const string GO_TIMER_BG = "Camera/Anchor/Panel/CenterPart/IntroTimer/Background";
		private const string GO_TIMER_FRAME = "Camera/Anchor/Panel/CenterPart/IntroTimer/Frame";
	
	private const string GO_QTEBONUS = "Camera/Anchor/Panel/CenterPart/QTEBonus";
		private const string GO_QTEBONUS_GUIDELINES = "Camera/Anchor/Panel/CenterPart/QTEBonus/GuideLines";

#endregion
	
	// Directly reference the main prefab
	public GameObject GamehudGO;
	
	public GameRunningHudMultiView() : base() {}
	
	public override void CreateGUI() { // See the CommonView class for the description of this function
		
		string prefabName = PREFAB_NAME;
		// The loaded root is the parent passed to every registration step that follows, and
		// getParent returns it; it stays null until this line runs.
		GamehudGO = LoadGUI(prefabName);

		// InitLocalization comes last because it fetches the two tap-message sprites through
		// GetButton with paths that InitButtons registers here.
		InitButtons( GamehudGO );
		AddAnchors( GamehudGO );
        InitLabels( GamehudGO );
        InitLocalization( GamehudGO );
	}
	
	///
	/// Buttons are declared in the prefab
	///
	private void InitButtons( GameObject parent ) {
		AddButton( GO_QTE_ACCURACYGAUGE, parent );
		AddButton( GO_QTE_BACKGROUND, parent );	
		AddButton( GO_QTE_FOREGROUND, parent );	
		AddButton( GO_INITIALTIMER, parent );	
		AddButton( BTN_QTE, parent );
        AddButton( GO_QTE_WINBACKGROUND, parent);
		// Registered so getPanelGO can return the panel that holds all the part groups.
		AddButton( PANEL_NAME, parent );
		AddButton( GO_BLOODPOINTS, parent );
		AddButton( GO_GAMETIMER, parent );
		AddButton( BUTTON_PAUSE, parent );
		AddButton( GO_HEALTHBAR, parent );
		AddButton( GO_HEALTHBAR_FOREGROUND, parent );
		AddButton( GO_BOOSTER, parent );
		AddButton( GO_BOOSTER_TIMER, parent );
		AddButton( GO_BOOSTER_TIMER_FOREGROUND, parent );
		AddButton( BUTTON_BOOSTER, parent );	
		AddButton( GO_COMBO_SKILLZ, parent );
		AddButton( GO_CONTAINER_ENEMYINDICATOR, parent );
		AddButton( GO_SPRITE_ENEMYINDICATOR, parent );
		AddButton( SPRITE_AMMOLEFT, parent );
		AddButton( SPRITE_BOOSTER_MESSAGE, parent);
		AddButton( GO_AMMO_KNIFELABEL, parent );
		AddButton( GO_SPRITE_COMBO_SKILLZ, parent );
		AddButton( GO_TEMP_SPRITE2_COMBO_SKILLZ, parent );
		AddButton( GO_TIMER_BG, parent );
		AddButton( GO_TIMER_FRAME, parent );
		AddButton( BTN_STATS_NAME, parent );
        AddButton( PLANE_BG_LIFENOISE, parent );
		AddButton( GO_QTEBONUS, parent );
        AddButton( SPRITE_BLOODPOINTS, parent );
        AddButton( SPRITE_GAMETIMER, parent );
		AddButton( GO_QTEBONUS_GUIDELINES, parent );
        AddButton( SPRITE_STATS_MESSAGE, parent );
		
	}
	
	
	/// <summary>
	/// CenterPart is registered apart from InitButtons, through the same AddButton call;
	/// getCenterAnchor reads its UIAnchor from this entry.
	/// </summary>
	private void AddAnchors( GameObject parent ){
		AddButton(CENTER_PART, parent);
	}
	///
	/// Labels are declared in the prefab
	///
	private void InitLabels( GameObject parent ) {
		// Each path here is read back by a GetLabel getter using the same constant; the
		// intro-timer number is a label even though its IntroTimer parent is a button.
		AddLabel( LABEL_TIMER, parent );
		AddLabel( LABEL_BLOODPOINTS, parent );
		AddLabel( LABEL_BOOSTER, parent );
		AddLabel( LABEL_COMBO_COUNT_SKILLZ, parent );
		AddLabel( LABEL_AMMOLEFT, parent );
		AddLabel( LABEL_INITIALTIMER_NUM, parent );
		AddLabel( LABEL_HEALTH_AMOUNT, parent );
		AddLabel( LABEL_NAME, parent );
	}

    /// <summary>
    /// The parent argument is not read here; both sprites come from the public getters below and
    /// are passed to startLocalizingSprite.
    /// </summary>
    private void InitLocalization( GameObject parent ) {
        startLocalizingSprite(getBoosterTapMessageSprite());
        startLocalizingSprite(getStatsChangeWeaponTapMessageSprite());
    }

    /// <summary>
    /// With flag true the handler is attached to the pause button, with false it is detached; to
    /// undo an attach, call again with false and the handler that was attached.
    /// </summary>
    public void EnablePauseButtonClickHandler(bool flag, UIEventListener.VoidDelegate handler) {
        if (flag) {
            AddButtonClickHandler(BUTTON_PAUSE, handler);
        } else {
            RemoveButtonClickHandler(BUTTON_PAUSE, handler);
        }
    }

    /// <summary>
    /// Same attach-or-detach toggle, aimed at the Button child of Booster rather than the Booster
    /// container.
    /// </summary>
    public void EnableBoosterButtonClickHandler(bool flag, UIEventListener.VoidDelegate handler) {
        if (flag) {
            AddButtonClickHandler(BUTTON_BOOSTER, handler);
        }
        else {
            RemoveButtonClickHandler(BUTTON_BOOSTER, handler);
        }
	}

    /// <summary>
    /// Targets the Button child of the QTE gauge, not the gauge itself or its foreground,
    /// background or win-background layers.
    /// </summary>
    public void EnableQTEButtonClickHandler(bool flag, UIEventListener.VoidDelegate handler) {
        if (flag) {
            AddButtonClickHandler(BTN_QTE, handler);
        }
        else {
            RemoveButtonClickHandler(BTN_QTE, handler);
        }
    }

    /// <summary>
    /// Targets the Stats container itself, whose children include the ammo, blood-point and
    /// game-timer groups and the tap message.
    /// </summary>
    public void EnableChangeWeaponButtonClickHandler(bool flag, UIEventListener.VoidDelegate handler) {
        if (flag) {
            AddButtonClickHandler(BTN_STATS_NAME, handler);
        }
        else {
            RemoveButtonClickHandler(BTN_STATS_NAME, handler);
        }
    }
	
	public UILabel getGameTimerLabel() {
		return GetLabel(LABEL_TIMER);
	}
	
	public UILabel getBloodPointsLabel() {
		return GetLabel(LABEL_BLOODPOINTS);
	}
	
	public UILabel getBoosterLabel() {
		return GetLabel(LABEL_BOOSTER);
	}
	
	
	public UILabel getHealthAmount(){
		return GetLabel(LABEL_HEALTH_AMOUNT);
	}
	
	public UILabel getStatsAmmoLeftLabel(){
		return GetLabel(LABEL_AMMOLEFT);
	}
	public UISprite getStatsAmmoLeftSprite(){
		// GetComponent yields null when the registered object carries no UISprite, so callers must
		// handle a null sprite.
		return GetButton(SPRITE_AMMOLEFT).GetComponent<UISprite>();
	}
	
	public UISprite getQTEBonusSprite() {
		// GetComponentInChildren checks QTEBonus itself and then its children depth first, and
		// finds components only on active objects, so an inactive QTEBonus yields null.
		return GetButton(GO_QTEBONUS).GetComponentInChildren<UISprite>();
	}
	
	public UISprite getStatsBloodpointsSprite() {
		return GetButton(SPRITE_BLOODPOINTS).GetComponent<UISprite>();
	}
	
	public UISprite getStatsGameTimerSprite() {
        return GetButton(SPRITE_GAMETIMER).GetComponent<UISprite>();
	}
	
	public GameObject getQTEBonusGuideLinesGO() {
		return GetButton(GO_QTEBONUS_GUIDELINES);
	}
	
	
	///
	/// Healthbar GO's
	///
	public GameObject getHealthBarGO() {
		return GetButton(GO_HEALTHBAR);
	}
	///
	/// Bloodpoints GO's
	///
	public GameObject getBloodPointsGO() {
		return GetButton(GO_BLOODPOINTS);
	}
	
	///
	/// Timer GO's
	///
	public GameObject getGameTimerGO() {
		return GetButton(GO_GAMETIMER);
	}
	
	///
	/// HealthBar Foreground GO's
	///
	public GameObject getHealthBarForegroundGO() {
		return GetButton(GO_HEALTHBAR_FOREGROUND);
	}
	
	///
	/// Booster Timer  
	///
	public GameObject getBoosterTimerGO() {
		return GetButton(GO_BOOSTER_TIMER);
	}	
	public GameObject getBoosterTimerForegroundGO() {
		return GetButton(GO_BOOSTER_TIMER_FOREGROUND);
	}	
	public GameObject getBoosterButton() {
		return GetButton(BUTTON_BOOSTER);
	}
	public GameObject getBoosterGO() {
		return GetButton(GO_BOOSTER);
	}

	/// <summary>
	/// Returns the root stored by CreateGUI rather than a registered entry.
	/// </summary>
	public GameObject getParent(){
		return GamehudGO;
	}

	///
	/// Combo GO's
	///
	public GameObject getComboGO() {
		return GetButton(GO_COMBO_SKILLZ);
	}
	
	public UILabel getComboCountLabel() {
		return GetLabel(LABEL_COMBO_COUNT_SKILLZ);
	}
	
	public GameObject getComboSpriteGO() {
		return GetButton(GO_SPRITE_COMBO_SKILLZ);
	}
	
	public GameObject getTempComboSprite2GO() {
		
		// Unity's bool test on an object is false both for null and for an object already
		// destroyed, so a destroyed Sprite2 is reported with an error log and null is returned
		// instead of the dead reference.
		var tempGet = GetButton(GO_TEMP_SPRITE2_COMBO_SKILLZ);
		if (tempGet) { return tempGet; } 
		else { // if tempgetButton is destroyed
			Debug.LogError("That is only a temporary game object, It is already destroyed");
			return null;
		}
	}
	
	public UILabel getNameLabel() {
		return GetLabel(LABEL_NAME);
	}
	
	
	/// BEGIN ___ Intro Timer get sets___
	public UILabel getIntroTimerNum() {
		// The number label, the container, the background and the frame are fetched separately, so
		// each can be changed on its own.
		return GetLabel(LABEL_INITIALTIMER_NUM);
	}
	public GameObject getIntroTimerGO() {
		return GetButton(GO_INITIALTIMER);
	}
	public GameObject getIntroTimerBG() {
		return GetButton(GO_TIMER_BG);
	}
	public GameObject getIntroTimerFrame() {
		return GetButton(GO_TIMER_FRAME);
	}
	///  END ___ Intro Timer get sets___

	public GameObject getEnemyIndicatorContainerGO() {
		return GetButton(GO_CONTAINER_ENEMYINDICATOR);	
	}
	
	public GameObject getEnemyIndicatorSpriteGO() {
		return GetButton(GO_SPRITE_ENEMYINDICATOR);	
	}
	
	public GameObject getQTEAccuracyGaugeGO() {
		return GetButton(GO_QTE_ACCURACYGAUGE);
	}
	
	public GameObject getQTEAccuracyGaugeForegroundGO() {
		return GetButton(GO_QTE_FOREGROUND);	
	}
	
	public GameObject getQTEAccuracyGaugeBackgroundGO() {
		return GetButton(GO_QTE_BACKGROUND);
	}
	public GameObject getQTEAccuracyGaugeWinBackgroundGO() {
		return GetButton(GO_QTE_WINBACKGROUND);	
	}
	
	public GameObject getPanelGO() {
		return GetButton(PANEL_NAME);	
	}
	
	public GameObject getLifeNoise(){
		return GetButton(PLANE_BG_LIFENOISE);	
	}
	
	public UISprite getBoosterTapMessageSprite() {
        // Also called from InitLocalization while CreateGUI runs, not only by outside callers.
        return GetButton(SPRITE_BOOSTER_MESSAGE).GetComponent<UISprite>();
	}

    public UISprite getStatsChangeWeaponTapMessageSprite() {
        return GetButton(SPRITE_STATS_MESSAGE).GetComponent<UISprite>();
    }
	
	public GameObject getAmmoLeftKnifeLabelGO() {
		return GetButton(GO_AMMO_KNIFELABEL);	
	}
	
	public GameObject getStatsGO() {
		return GetButton(BTN_STATS_NAME);	
	}
	public UIAnchor getCenterAnchor(){
		// Returns the UIAnchor on the CenterPart entry registered in AddAnchors; the result is
		// null if that node has none.
		return GetButton(CENTER_PART).GetComponent<UIAnchor>();
    }
}
