/*
 * Drives one popup window: it builds the view, caches its labels, image sprite and buttons, then
 * shows either a text message or a preset image, with yes/no buttons or a continue button.
 * Initialize must run first, because every other method uses the cached components. UpdateState,
 * called each frame, reveals the description a few characters at a time and, once all of it fits,
 * hands over to setMessageLabelImmidiate. The cached title and description let the no-argument
 * overload show the last message again.
 */
using UnityEngine;

/**
 * Popup window kind of thing managing instance.
 */
public class PopupMessageController : BasicController
{
		PopupMessageView m_PopupMessageView;

		UILabel Message_title;
		UILabel Message_desc;
		FadeAnimation Message_FadeAnimation;
		int Message_length;
		string Message_cachedTitle;
		string Message_cachedLabel;
		bool Message_isAnimating;
		float Message_currentLength;
		string[] Message_cachedLabels;
		UISprite Message_imgSprite;
		Transform MessageWindow_Transform;

		/// <summary>
		/// Characters revealed per second; at 30 and a 0.02 second frame, each update adds 0.6
		/// characters.
		/// </summary>
		float Message_speedRate = 30f;
		float _cachedDeltaTime;

		private float _fadeTime = .6f;

		// for yes no buttons
		bool _yesNoEnabled;
		Transform _continueButtonTrans;
		Transform _yesNoTrans;
		GameObject _yesButtonGO, _noButtonGO;
		UISprite _yesSprite, _noSprite;
		UILabel _yesLabel, _noLabel;

		/// <summary>
		/// Preset image sprite names; initLocalization appends "_JP" to each, so it must run only
		/// once, which the isInitialized guard in Initialize ensures.
		/// </summary>
		string _buySpriteName = "pu_message_confirmation";
		string _notEnoughBPSpriteName = "pu_message_not-enough-bp";
		string _quitSpriteName = "pu_message_quit-confirmation";
		string _resetSpriteName = "pu_reset_message";
		
		/* Override Methods    ==================================================================== */
		public override void Initialize ()
		{
				// Guard keeps repeated calls from building a second view or appending the language
				// suffix twice.
				if (!isInitialized) {
					// call base first
					base.Initialize ();
					// instantiate popup view
					InitView ();
					// initialize cached gui components
					InitCacheGUIComponents ();

					// Runs before any preset is shown, because setImageSpriteToPreset reads these
					// names when it is called.
					initLocalization();
					
					// init fade animation
					setMessageFadeAnimation (FadeType.FadeIn, _fadeTime);
					// hidden by default
					setMessageWindowActive (false);
					// asign do not destroy option
					GameObject.DontDestroyOnLoad(m_PopupMessageView.tutorialPopupMessageGO);
				}
		}

		private void InitView ()
		{
			m_PopupMessageView = new PopupMessageView();
			m_PopupMessageView.CreateGUI();
		}
		
		private void InitCacheGUIComponents ()
		{
			Message_title = m_PopupMessageView.getMessageTitleLabel ();
			Message_desc = m_PopupMessageView.getMessageDescLabel ();
			// The image sprite is found among the children of the view's image GameObject, not on
			// the GameObject itself.
			Message_imgSprite = m_PopupMessageView.getImageGO().GetComponentInChildren<UISprite>();
			
			MessageWindow_Transform = m_PopupMessageView.getPanelGO ().GetComponent<Transform>();

			// yes no buttons
			_yesNoTrans = m_PopupMessageView.getYesNoGO().transform;
			_continueButtonTrans = m_PopupMessageView.getContinueButton().transform;

			_yesButtonGO = m_PopupMessageView.getYesButton();
			_noButtonGO = m_PopupMessageView.getNoButton();

			_yesSprite = _yesButtonGO.GetComponentInChildren<UISprite>();
			_noSprite = _noButtonGO.GetComponentInChildren<UISprite>();

			// Empty caches mean a no-argument redisplay before any message has been set shows
			// empty text.
			Message_cachedTitle = string.Empty;
			Message_cachedLabel = string.Empty;
		}

		private void initLocalization()
		{
			if (Static_LocalizationManager.getInstance.isJapaneseLanguage()) {
				_buySpriteName += "_JP";
				_quitSpriteName += "_JP";
				_notEnoughBPSpriteName += "_JP";
				_resetSpriteName += "_JP";
			}
		}

		/* Public Methods       ==================================================================== */
		public void setMessageSpeedRate(float rate)
		{
			Message_speedRate = rate;
		}

		/// <summary>
		/// Sets the message window gieven title label
		/// </summary>
		/// <param name="title">Title.</param>
		/// <param name="desc">Desc.</param>
		public void setMessageLabel (string title, string desc, bool yesNoEnabled = false)
		{	
			// show the message
			setYesNoButtonEnabled (_yesNoEnabled = yesNoEnabled);
			// Only the description is revealed gradually; the title label text is written only
			// when the reveal finishes in setMessageLabelImmidiate.
			setMessageWindowActive (true);

			Message_desc.enabled = Message_title.enabled = true;
			Message_isAnimating = true;
			Message_currentLength = 0;
			// The full length decides when the reveal ends; an empty description has length 0, so
			// the first update finishes it at once.
			Message_length = desc.Length;
			Message_cachedTitle = title;

			Message_cachedLabel = desc;

			Message_FadeAnimation.StartAnimation(true, 0f);
		}
		/// <summary>
		/// Sets the message immidiate.
		/// </summary>
		public void setMessageLabelImmidiate(string title, string desc, bool yesNoEnabled = false) {

			if(Message_imgSprite.enabled) {
				Message_imgSprite.enabled = false;
			}
			
			if(!Message_desc.enabled)
			{
				Message_desc.enabled = true;
			}
			
			if(!Message_title.enabled)
			{
				Message_title.enabled = true;
			}
			
			setYesNoButtonEnabled (_yesNoEnabled = yesNoEnabled);
			
			setMessageWindowActive (true);
			// An empty description means redisplay the previous message: title and description
			// fall back to the caches, and the caches are then overwritten with the new title and
			// the empty description.
			Message_title.text = desc == string.Empty ? Message_cachedTitle : title;
			Message_desc.text = desc == string.Empty ? Message_cachedLabel : desc;
			
			// Clearing the flag stops updateMessageLabel from overwriting the full text on later
			// frames.
			Message_isAnimating = false;
			Message_currentLength = 0;
			
			Message_cachedTitle = title;
			Message_cachedLabel = desc;
			
			Message_FadeAnimation.StartAnimation(true, 0f);
		}
		
		public void setMessageLabelImmidiate() {
			setMessageLabelImmidiate (Message_cachedTitle, Message_cachedLabel, _yesNoEnabled);
		}
		
		public void setMessageWindowActive (bool flag)
		{
			// Hiding disables the image and both labels, and showing does not turn them back on,
			// so each show method enables the parts it needs.
			if (!flag) {
				Message_imgSprite.enabled = false;
				Message_desc.enabled = false;
				Message_title.enabled = false;	
			}
			MessageWindow_Transform.gameObject.SetActive (flag);
		}
		
		public void setImageSpriteName(string imageName) {
			m_PopupMessageView.getImageSprite ().spriteName = imageName;
		}
		
		/// <summary>
		/// Shows only a preset image; the text labels are switched off at the end.
		/// </summary>
		public void setImageSpriteToPreset(PopupMessageType type, bool yesNoEnabled = false) {
			// shown by default
			if(!Message_imgSprite.enabled) {
				Message_imgSprite.enabled = true;
			}
			
			setYesNoButtonEnabled (_yesNoEnabled = yesNoEnabled);
			
			setMessageWindowActive(true);
			Message_FadeAnimation.StartAnimation(true, 0f);
			
			// A type not listed here keeps whatever sprite name the image already had.
			switch (type) {
			case PopupMessageType.Confirmation:
				Message_imgSprite.spriteName = _buySpriteName;
				break;
			case PopupMessageType.NotEnoughBloodPoints:
				Message_imgSprite.spriteName = _notEnoughBPSpriteName;
				break;
			case PopupMessageType.QuitConfirmation:
				Message_imgSprite.spriteName = _quitSpriteName;
				break;
			case PopupMessageType.ResetData:
				Message_imgSprite.spriteName = _resetSpriteName;
				break;
			default:
				break;
			}

			Vector3 pos = Message_imgSprite.cachedTransform.parent.localPosition;
			// Vertical placement of the image's parent: ResetData at 52, NotEnoughBloodPoints at
			// 45, every other type at 84.
			pos.y = type != PopupMessageType.ResetData ? 84f : 52f;
			if(type == PopupMessageType.NotEnoughBloodPoints) {
				pos.y = 45f;
			}
			Message_imgSprite.cachedTransform.parent.localPosition = pos;
			// Resizes the sprite to the newly assigned image.
			Message_imgSprite.MakePixelPerfect();
			if(Message_desc.enabled) {
				Message_desc.enabled = false;
			}
			if(Message_title.enabled) {
				Message_title.enabled = false;
			}
		}
		
		public GameObject getImageGO() {
			return m_PopupMessageView.getImageGO ();
		}
		
		public void setMessageFadeAnimation(FadeType type, float time) {
			// Replaces the fade animation on the panel; show methods then restart it with
			// StartAnimation.
			Message_FadeAnimation = FadeAnimation.setAnimation(false, m_PopupMessageView.getPanelGO (), type, time);
		}

		public void AddContinueButtonClickHandler(UIEventListener.VoidDelegate handler) {	
			m_PopupMessageView.AddContinueButtonClickHandler(handler);
		}

		public void RemoveContinueButtonClickHandler(UIEventListener.VoidDelegate handler) {	
			m_PopupMessageView.RemoveContinueButtonClickHandler(handler);
		}

		public void AddYesNoButtonClickHandler(UIEventListener.VoidDelegate yeshandler, UIEventListener.VoidDelegate nohandler) {
			m_PopupMessageView.AddYesNoButtonClickHandler(yeshandler, nohandler);
		}
		
		public void RemoveYesNoButtonClickHandler(UIEventListener.VoidDelegate yeshandler, UIEventListener.VoidDelegate nohandler) {
			m_PopupMessageView.RemoveYesNoButtonClickHandler(yeshandler, nohandler);
		}
		
		public void RemoveButtonClickHandlers()
		{
			m_PopupMessageView.RemoveButtonHandlers ();
		}

		public override void UpdateState() {
			
			// Frame time is stored for updateMessageLabel, which has no parameters.
			_cachedDeltaTime = Time.deltaTime;
			
			updateMessageLabel ();
		}

		private void updateMessageLabel() {
			if(Message_isAnimating) {
				// The fraction is kept between frames and cut off by the int cast: at 0.6 per
				// frame the first frame shows 0 characters, the second 1.
				Message_currentLength += _cachedDeltaTime * Message_speedRate;
				int displayLength = (int)Message_currentLength;
				// Once the shown count reaches the description length, the full message is written
				// and animation stops, so Substring never reads past the end.
				if(Message_length > displayLength) {
					Message_desc.text = Message_cachedLabel.Substring(0, displayLength);
				}
				else
				{
					setMessageLabelImmidiate();					
				}
			}
		}

		public bool isMessageLabelAnimating() {
			return Message_isAnimating;
		}
		
		public void setYesNoButtonEnabled(bool flag) {
			Collider yesCollider = _yesButtonGO.collider;

			// One flag drives both yes/no sprites and colliders, while the continue button's
			// collider gets the opposite, so only one set of buttons takes clicks.
			_noSprite.enabled = _yesSprite.enabled = _noButtonGO.collider.enabled = 
				yesCollider.enabled = flag;
			m_PopupMessageView.getContinueButton().collider.enabled = !flag;
			
			Vector3 wholePos = _yesNoTrans.localPosition;
			Vector3 continuePos = _continueButtonTrans.localPosition;
			float offset = 5;
			// With flag true the yes/no group moves to z -5 and continue to z 5; with false the
			// two swap.
			wholePos.z = (flag?-1:1)*offset; continuePos.z = (flag?1:-1)*offset;
			
			_yesNoTrans.localPosition = wholePos;
			_continueButtonTrans.localPosition = continuePos;
		}

		public override void Destroy() {
			GameObject.Destroy(this);
			// The popup GameObject is destroyed here because Initialize marked it to survive scene
			// loads.
			GameObject.Destroy(m_PopupMessageView.tutorialPopupMessageGO);
			m_PopupMessageView.RemoveButtonHandlers();
		}
}
