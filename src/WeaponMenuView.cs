/*
 * Loads the weapon shop prefab, registers its buttons and labels with CommonView under fixed
 * paths, and hides the buy-bullet button by default. Setters write label text, swap background
 * sprite names and toggle box colliders. Getters fetch the registered objects by those same paths.
 * CreateGUI runs Initialize, and every other member relies on the registration Initialize does.
 * The item list and the offset list are shared fields that are refilled in place on each call.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class WeaponMenuView : CommonView {
	
	/// <summary>
	/// Resource path handed to LoadGUI; the paths below are relative to the prefab root.
	/// </summary>
	private const string PREFAB_NAME				= "Prefabs/GUI/WeaponShopMenu";
	private const string PANEL_NAME					= "Camera/Anchor/Window/";
	private const string PANEL_ITEM_NAME			= "Camera/Anchor/ItemList/ItemGrid/";
	private const string PANEL_ITEM_LIST			= "Camera/Anchor/ItemList";
	private const string PANEL_ITEM_GRID			= "Camera/Anchor/ItemList/ItemGrid";
	
	
	/// <summary>
	/// Prefab root; it is assigned at the end of Initialize and stays null before that.
	/// </summary>
	private UnityEngine.GameObject _weaponPanel;
	
	private const string BTN_CLOSE					= "Camera/Anchor/Window/CloseButton";
	private const string BTN_BUY					= "Camera/Anchor/Window/BuyButton";
	private const string BTN_EQUIP					= "Camera/Anchor/Window/EquipButton";
	private const string BTN_BUY_BULLET				= "Camera/Anchor/Window/BuyBulletButton";
	private const string BTN_LEFT					= "Camera/Anchor/Window/LeftButton";
	private const string BTN_RIGHT					= "Camera/Anchor/Window/RightButton";
	private const string BTN_BUY_BP					= "Camera/Anchor/Window/BuyBloodPointsButton";
	private const string DOT_PAGE					= "Camera/Anchor/Window/DotPage";
	
	/// <summary>
	/// Registered as a button only so it can be looked up by path; it is not given a handler here.
	/// </summary>
	private const string GO_AMMOLEFT				= "Camera/Anchor/Window/AmmoLeft";
	/// <summary>
	/// Five item slots, Item0 to Item4, which getItemButtonList returns in this order.
	/// </summary>
	private const string ITEM_01					= "Camera/Anchor/ItemList/ItemGrid/Item0";
	private const string ITEM_02					= "Camera/Anchor/ItemList/ItemGrid/Item1";
	private const string ITEM_03					= "Camera/Anchor/ItemList/ItemGrid/Item2";
	private const string ITEM_04					= "Camera/Anchor/ItemList/ItemGrid/Item3";
	private const string ITEM_05					= "Camera/Anchor/ItemList/ItemGrid/Item4";
	
	/// <summary>
	/// Labels registered in InitLabels so that SetLabelText can address them by path.
	/// </summary>
	private const string LBL_PRICE					= "Camera/Anchor/Window/BuyButton/Price";
	private const string LBL_BLOOD_POINT			= "Camera/Anchor/Window/BloodPointValue";
	private const string LBL_AMMOLEFT_AMOUNT		= "Camera/Anchor/Window/AmmoLeft/AmmoLeftAmount";
	
	/**
	 * List to seperate all the item button to make the horiontal picker
	 */
	private List<GameObject> itemButtonList = new List<GameObject>();
	
	/**
	 * List to seperate all the offset width for each list
	 */
	private List<float> itemOffset= new List<float>();

	/// <summary>
	/// Loads the prefab and passes its root to Initialize.
	/// </summary>
	public override void CreateGUI()
	{
		GameObject go = LoadGUI(PREFAB_NAME);
		
		Initialize(go);
	}
	
	public WeaponMenuView (){
		
	}

	/// <summary>
	/// Buttons have to be registered before InitDefaultValues, because ShowBuyBullet looks up
	/// BTN_BUY_BULLET; _weaponPanel is set last.
	/// </summary>
	protected override void Initialize(GameObject panel){

		InitButtons(panel);
		InitLabels(panel);

		InitDefaultValues();

		_weaponPanel		= panel;
	}
	
	/// <summary>
	/// Hides the buy-bullet button with SetActive(false) until a caller shows it.
	/// </summary>
	private void InitDefaultValues()
	{
		ShowBuyBullet(false);
	}
	
	protected void InitLabels(GameObject panel)
	{
		AddLabel(LBL_PRICE, panel);
		AddLabel(LBL_BLOOD_POINT, panel);
		AddLabel(LBL_AMMOLEFT_AMOUNT, panel);
	}
	
	/// <summary>
	/// Also registers DotPage, AmmoLeft and the list and grid containers so the getters can return
	/// them.
	/// </summary>
	protected void InitButtons(GameObject panel){
		
		AddButton(BTN_CLOSE,		panel);
		AddButton(BTN_BUY,			panel);
		AddButton(BTN_EQUIP, 		panel);
		AddButton(BTN_BUY_BULLET,	panel);
		AddButton(BTN_LEFT, 		panel);
		AddButton(BTN_RIGHT,		panel);
		AddButton(BTN_BUY_BP,		panel);
		AddButton(DOT_PAGE,			panel);
		AddButton(GO_AMMOLEFT,		panel);
		
		AddButton(ITEM_01, 		panel);
		AddButton(ITEM_02, 		panel);
		AddButton(ITEM_03, 		panel);
		AddButton(ITEM_04, 		panel);
		AddButton(ITEM_05, 		panel);
		
		AddButton(PANEL_ITEM_LIST, 		panel);
		AddButton(PANEL_ITEM_GRID, 		panel);
	}
	
	/// <summary>
	/// Clears and refills the same list instance on each call, so a reference a caller got earlier
	/// is refilled too.
	/// </summary>
	public List<GameObject> getItemButtonList(){
		itemButtonList.Clear();
		itemButtonList.Add(GetButton(ITEM_01));
		itemButtonList.Add(GetButton(ITEM_02));
		itemButtonList.Add(GetButton(ITEM_03));
		itemButtonList.Add(GetButton(ITEM_04));
		itemButtonList.Add(GetButton(ITEM_05));
		return itemButtonList;
	}
	/// <summary>
	/// Refills the shared list in place with five fixed values matched by index to the item slots:
	/// Item0 gets 0.1, Item2 gets 0.3, and the rest get 0.4.
	/// </summary>
	public List<float> getItemOffset(){
		itemOffset.Clear();
		itemOffset.Add(0.1f);
		itemOffset.Add(0.4f);
		itemOffset.Add(0.3f);
		itemOffset.Add(0.4f);
		itemOffset.Add(0.4f);
		return itemOffset;
	}
	
	public GameObject GetWeaponPanel()
	{
		return _weaponPanel;
	}

	/// <summary>
	/// Attaches the close handler through its registered path.
	/// </summary>
	public void AddCloselickHandler(UIEventListener.VoidDelegate handler)
	{
		AddButtonClickHandler(BTN_CLOSE, handler);
	}

	public void AddBuyClickHandler(UIEventListener.VoidDelegate handler)
	{
		AddButtonClickHandler(BTN_BUY, handler);
	}
	
	public void AddBuyBloodPointsClickHandler(UIEventListener.VoidDelegate handler)
	{
		AddButtonClickHandler(BTN_BUY_BP, handler);
	}

	public void AddEquipClickHandler(UIEventListener.VoidDelegate handler)
	{
		AddButtonClickHandler(BTN_EQUIP, handler);
	}
	
	public void AddBuyBulletClickHandler(UIEventListener.VoidDelegate handler)
	{
		AddButtonClickHandler(BTN_BUY_BULLET, handler);
	}
	public void AddButtonLeftClickHandler(UIEventListener.VoidDelegate handler)
	{
		AddButtonClickHandler(BTN_LEFT, handler);
	}
	public void AddButtonRightClickHandler(UIEventListener.VoidDelegate handler)
	{
		AddButtonClickHandler(BTN_RIGHT, handler);
	}
	
	/// <summary>
	/// float.ToString uses the current culture, so 1.5 can show as "1,5" in some locales.
	/// </summary>
	public void SetItemPrice (float price) {
		SetLabelText(LBL_PRICE, price.ToString());
	}
	
	/// <summary>
	/// The long is shown without formatting.
	/// </summary>
	public void SetRemainingBloopPoints (long points) {
		SetLabelText(LBL_BLOOD_POINT, points.ToString());
	}
	
	public void SetAmmoLeftAmount (int ammoleft) {
		SetLabelText(LBL_AMMOLEFT_AMOUNT, ammoleft.ToString());
	}
	
	/// <summary>
	/// Handgun gets the 9mm sprite pair and every other WeaponType gets the other pair. enable
	/// picks the normal or the tapped sprite and turns the BoxCollider on or off with it.
	/// </summary>
	public void SetBulletType(WeaponType wType, Boolean enable){
		if(wType == WeaponType.Handgun) {
			if(enable){
				GetButton(BTN_BUY_BULLET).transform.FindChild("Background").GetComponent<UISlicedSprite>().spriteName = "button_buy_9mm_normal";
				GetButton(BTN_BUY_BULLET).GetComponent<BoxCollider>().enabled = true;
			} else {
				GetButton(BTN_BUY_BULLET).transform.FindChild("Background").GetComponent<UISlicedSprite>().spriteName = "button_buy_9mm_tapped";
				GetButton(BTN_BUY_BULLET).GetComponent<BoxCollider>().enabled = false;
			}
			
		} else {
			if(enable){
				GetButton(BTN_BUY_BULLET).transform.FindChild("Background").GetComponent<UISlicedSprite>().spriteName = "button_buy_5.65mm_normal";
				GetButton(BTN_BUY_BULLET).GetComponent<BoxCollider>().enabled = true;
			} else {
				GetButton(BTN_BUY_BULLET).transform.FindChild("Background").GetComponent<UISlicedSprite>().spriteName = "button_buy_5.65mm_tapped";
				GetButton(BTN_BUY_BULLET).GetComponent<BoxCollider>().enabled = false;
			}
			
			
		}
	
	}
	
	/// <summary>
	/// Same pattern as SetBulletType: disabling keeps the button visible but swaps in the tapped
	/// sprite and turns the collider off.
	/// </summary>
	public void EnableEquipButton(bool enable){
		if(enable){
			GetButton(BTN_EQUIP).transform.FindChild("Background").GetComponent<UISlicedSprite>().spriteName = "button_equip_normal";
			GetButton(BTN_EQUIP).GetComponent<BoxCollider>().enabled = true;
		} else {
			GetButton(BTN_EQUIP).transform.FindChild("Background").GetComponent<UISlicedSprite>().spriteName = "button_equip_tapped";
			GetButton(BTN_EQUIP).GetComponent<BoxCollider>().enabled = false;
		}
		
	}
	
	/// <summary>
	/// SetActive hides or shows the whole object, unlike EnableEquipButton, which keeps it visible.
	/// </summary>
	public void ShowBuyButton(bool show){
		
		this.GetButton(BTN_BUY).SetActive(show);		
	}
	public void ShowEquipButton (bool show) {
		
		this.GetButton(BTN_EQUIP).SetActive(show);		
	}
	
	public void ShowBuyBullet (bool show) {
		
		this.GetButton(BTN_BUY_BULLET).SetActive(show);		
	}
	
	public GameObject GetBuyBulletButton() {
		return this.GetButton(BTN_BUY_BULLET);
	}
	
	public GameObject GetButtonDotPage() {
		return this.GetButton(DOT_PAGE);
	}
	public GameObject GetPanelItemList() {
		return this.GetButton(PANEL_ITEM_LIST);
	}
	public GameObject GetPanelItemGrid(){
		return this.GetButton(PANEL_ITEM_GRID);
	}
	public GameObject GetButtonLeft(){
		return this.GetButton(BTN_LEFT);
	}
	
	public GameObject GetButtonRight(){
		return this.GetButton(BTN_RIGHT);
	}
}
