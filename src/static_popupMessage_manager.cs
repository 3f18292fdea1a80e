/*
 * The game's one confirmation window (quit, reset data), shared by every scene: a
 * PopupMessageController on a GameObject kept across scene loads, made on first use (and again if
 * it was destroyed), hidden until a preset is shown. Presets show the Yes/No buttons unless told
 * otherwise, since every use of this window asks a question.
 */
using UnityEngine;

public class static_popupMessage_manager
{
	private static static_popupMessage_manager _instance = null;
	public static static_popupMessage_manager getInstance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new static_popupMessage_manager();
			}
			return _instance;
		}
	}

	private PopupMessageController _controller;

	private PopupMessageController controller
	{
		get
		{
			if (_controller == null)
			{
				GameObject go = new GameObject("static_popupMessage_manager");
				GameObject.DontDestroyOnLoad(go);
				_controller = go.AddComponent<PopupMessageController>();
				_controller.Initialize();
			}
			return _controller;
		}
	}

	public void setMessageWindowActive(bool flag)
	{
		controller.setMessageWindowActive(flag);
	}

	public void setImageSpriteToPreset(PopupMessageType type, bool yesNoEnabled = true)
	{
		controller.setImageSpriteToPreset(type, yesNoEnabled);
	}

	public void AddYesNoButtonClickHandler(UIEventListener.VoidDelegate yesHandler, UIEventListener.VoidDelegate noHandler)
	{
		controller.AddYesNoButtonClickHandler(yesHandler, noHandler);
	}

	public void RemoveButtonClickHandlers()
	{
		controller.RemoveButtonClickHandlers();
	}
}
