/*
 * Builds a two-stage app-request popup from a prefab and hands its parts to a controller.
 * CreateGUI loads the prefab and registers each element by its hierarchy path. The click-handler
 * methods then attach callbacks to the close, invite and acknowledge buttons. The getter methods
 * return animation components for the pre-request group, shade, splat, icon, close and invite
 * elements. Each getter adds and initializes its component on the first request and returns the
 * same one afterwards, so CreateGUI must run before any of them.
 */
using UnityEngine;

public class FBAppRequestView : CommonView
{
    private const string PREFAB_NAME = "Prefabs/FBAppRequest";
	private const string PANEL_NAME = "Camera/Anchor/Panel/";
	/// <summary>
	/// Holds the root returned by LoadGUI and stays null until CreateGUI runs.
	/// </summary>
	public GameObject FBAppRequestGO;
	private const string SPRITE_SHADE = "Camera/Anchor/Panel/SpriteShade";
	private const string PRE_APP_REQ = "Camera/Anchor/Panel/PreAppRequest";
	private const string BTN_CLOSE = "Camera/Anchor/Panel/PreAppRequest/ButtonClose";
	private const string BTN_INVITEFRIENDS = "Camera/Anchor/Panel/PreAppRequest/ButtonInviteFriends";
	private const string SPRITE_SPLAT = "Camera/Anchor/Panel/PreAppRequest/SpriteSplat";
	private const string GO_ICON_N_MESSAGE = "Camera/Anchor/Panel/PreAppRequest/IconNMessage";
	
	private const string POST_APP_REQ = "Camera/Anchor/Panel/PostAppRequest";
	private const string BTN_IKNOW = "Camera/Anchor/Panel/PostAppRequest/ButtonIKnow";
	
	public override void CreateGUI()
	{
		FBAppRequestGO = LoadGUI(PREFAB_NAME);
		AddButtons(FBAppRequestGO);
	}
	
	/// <summary>
	/// Panels and sprites are registered through AddButton as well as the real buttons, so
	/// GetButton can later fetch every animated element by the same path constant.
	/// </summary>
	public void AddButtons(GameObject parent)
	{
		AddButton(PRE_APP_REQ, parent);
		AddButton(BTN_CLOSE, parent);
		AddButton(BTN_INVITEFRIENDS, parent);
		AddButton(SPRITE_SPLAT, parent);
		AddButton(GO_ICON_N_MESSAGE, parent);
		AddButton(SPRITE_SHADE, parent);
		
		AddButton(POST_APP_REQ, parent);
		AddButton(BTN_IKNOW, parent);
	}
	
	public void AddCloseClickHandler(UIEventListener.VoidDelegate handler)
	{
		AddButtonClickHandler(BTN_CLOSE, handler);
	}
	
	public void AddInviteFriendsClickHandler(UIEventListener.VoidDelegate handler)
	{
		AddButtonClickHandler(BTN_INVITEFRIENDS, handler);
	}
	
	public void AddIKnowClickHandler(UIEventListener.VoidDelegate handler)
	{
		AddButtonClickHandler(BTN_IKNOW, handler);
	}
	
	/// <summary>
	/// Checks for an existing FadeAnimation before adding one, so Initialize runs once per object
	/// and repeated calls share one component and its state.
	/// </summary>
	public FadeAnimation GetPreAppRequestFadeAnimation()
	{
		FadeAnimation fadeAnim = null;
		if((fadeAnim = GetButton(PRE_APP_REQ).GetComponent<FadeAnimation>()) == null)
		{
			fadeAnim = GetButton(PRE_APP_REQ).AddComponent<FadeAnimation>();
			fadeAnim.Initialize();
		}
		return fadeAnim;
	}
	
	public FadeAnimation GetShadeFadeAnimation()
	{
		FadeAnimation fadeAnim = null;
		if((fadeAnim = GetButton(SPRITE_SHADE).GetComponent<FadeAnimation>()) == null)
		{
			fadeAnim = GetButton(SPRITE_SHADE).AddComponent<FadeAnimation>();
			fadeAnim.Initialize();
		}
		return fadeAnim;
	}
	
	public FadeAnimation GetCloseFadeAnimation()
	{
		FadeAnimation fadeAnim = null;
		// The fade goes on the child named Background rather than the button root. FindChild
		// returns null when that child is absent, so the prefab must keep a child with that name.
		if((fadeAnim = GetButton(BTN_CLOSE).transform.FindChild("Background").GetComponent<FadeAnimation>()) == null)
		{
			fadeAnim = GetButton(BTN_CLOSE).transform.FindChild("Background").gameObject.AddComponent<FadeAnimation>();
			fadeAnim.Initialize();
		}
		return fadeAnim;
	}
	
	/// <summary>
	/// Uses the same lazy add-and-initialize pattern as the fade getters, but with ScaleAnimation.
	/// </summary>
	public ScaleAnimation GetSplatScaleAnimation()
	{
		ScaleAnimation scaleAnim = null;
		if((scaleAnim = GetButton(SPRITE_SPLAT).GetComponent<ScaleAnimation>()) == null)
		{
			scaleAnim = GetButton(SPRITE_SPLAT).AddComponent<ScaleAnimation>();
			scaleAnim.Initialize();
		}
		return scaleAnim;
	}
	
	public ScaleAnimation GetIconMessageScaleAnimation()
	{
		ScaleAnimation scaleAnim = null;
		if((scaleAnim = GetButton(GO_ICON_N_MESSAGE).GetComponent<ScaleAnimation>()) == null)
		{
			scaleAnim = GetButton(GO_ICON_N_MESSAGE).AddComponent<ScaleAnimation>();
			scaleAnim.Initialize();
		}
		return scaleAnim;
	}
	
	public ScaleAnimation GetInviteFriendsScaleAnimation()
	{
		ScaleAnimation scaleAnim = null;
		// As with the close button, the component goes on the Background child, so only that child
		// is scaled and the button root keeps its size.
		if((scaleAnim = GetButton(BTN_INVITEFRIENDS).transform.FindChild("Background").GetComponent<ScaleAnimation>()) == null)
		{
			scaleAnim = GetButton(BTN_INVITEFRIENDS).transform.FindChild("Background").gameObject.AddComponent<ScaleAnimation>();
			scaleAnim.Initialize();
		}
		return scaleAnim;
	}
	
	public FadeAnimation GetPostAppRequestFadeAnimation()
	{
		FadeAnimation fadeAnim = null;
		if((fadeAnim = GetButton(POST_APP_REQ).GetComponent<FadeAnimation>()) == null)
		{
			fadeAnim = GetButton(POST_APP_REQ).AddComponent<FadeAnimation>();
			fadeAnim.Initialize();
		}
		return fadeAnim;
	}
}
