using UnityEngine;
using System.Collections.Generic;

public class StoreView : CommonView
{    
    //Global
    private const string PREFAB_NAME = "Prefabs/Store/Store";
    
    private const string GO_PANEL_NAME = "Camera/Anchor/Panel";//parent    
    
    private const string GO_OTHERS = "Camera/Anchor/Panel/Others";
    private const string GO_TABS = "Camera/Anchor/Panel/Others/Tabs";
    private const string BTN_BLOODPOINTS_TAB = "Camera/Anchor/Panel/Others/Tabs/btn_bloodpoints_tab";
    private const string BTN_MISC_TAB = "Camera/Anchor/Panel/Others/Tabs/btn_misc_tab";
    private const string BTN_WEAPONS_TAB = "Camera/Anchor/Panel/Others/Tabs/btn_weapons_tab";
    private const string GO_WINOW_BLACKBG = "Camera/Anchor/Panel/Others/Tabs/Black_Background";
    
    //Bloodpoints
    private const string GO_BLOODPOINTS_SHOP = "Camera/Anchor/Panel/BloodPointsShop";
    private const string BTN_001000_BP = "Camera/Anchor/Panel/BloodPointsShop/btn_001000";
    private const string BTN_005000_BP = "Camera/Anchor/Panel/BloodPointsShop/btn_005000";
    private const string BTN_010000_BP = "Camera/Anchor/Panel/BloodPointsShop/btn_010000";
    private const string BTN_025000_BP = "Camera/Anchor/Panel/BloodPointsShop/btn_025000";
    private const string BTN_050000_BP = "Camera/Anchor/Panel/BloodPointsShop/btn_050000";
    private const string BTN_100000_BP = "Camera/Anchor/Panel/BloodPointsShop/btn_100000";

    //Misc
    private const string GO_MISC_SHOP = "Camera/Anchor/Panel/MiscShop";    
	private const string BTN_BOOSTER_MISC = "Camera/Anchor/Panel/MiscShop/btn_booster";
	private const string BTN_SLOTMACHINE_MISC = "Camera/Anchor/Panel/MiscShop/btn_slotMachine";
	private const string BTN_TIMEEXTENSION_MISC = "Camera/Anchor/Panel/MiscShop/btn_hourglass";
    private const string BTN_AMMO_A_MISC = "Camera/Anchor/Panel/MiscShop/btn_ammo_a";
    private const string BTN_AMMO_B_MISC = "Camera/Anchor/Panel/MiscShop/btn_ammo_b";
    private const string BTN_AMMO_C_MISC = "Camera/Anchor/Panel/MiscShop/btn_ammo_c";    
    private const string LSPRITE_AMMO_A = "Camera/Anchor/Panel/MiscShop/btn_ammo_a/Name";
    private const string LSPRITE_AMMO_B = "Camera/Anchor/Panel/MiscShop/btn_ammo_b/Name";
    private const string LSPRITE_AMMO_C = "Camera/Anchor/Panel/MiscShop/btn_ammo_c/Name";	
	private const string LSPRITE_BOOSTER = "Camera/Anchor/Panel/MiscShop/btn_booster/Name";
	private const string LSPRITE_COMMING_SOON = "Camera/Anchor/Panel/MiscShop/btn_hourglass/Background";

    //Weapons
    private const string GO_WEAPON_SHOP = "Camera/Anchor/Panel/WeaponShop";
    private const string BTN_BUY_EQUIP_EQUIPPED_WEAPON = "Camera/Anchor/Panel/WeaponShop/btn_buy_equip_equipped";
    private const string BTN_NEXT_WEAPON = "Camera/Anchor/Panel/WeaponShop/btn_arrow_right";
    private const string BTN_PREVIOUS_WEAPON = "Camera/Anchor/Panel/WeaponShop/btn_arrow_left";
    private const string GO_ITEMLIST_WEAPON = "Camera/Anchor/Panel/WeaponShop/ItemListContainer/ItemList";
    private const string GO_ITEMGRID_WEAPON = "Camera/Anchor/Panel/WeaponShop/ItemListContainer/ItemList/ItemGrid";
    private const string GO_PRICE_WEAPON = "Camera/Anchor/Panel/WeaponShop/WeaponPrice";
	private const string LBL_PRICE_WEAPON = "Camera/Anchor/Panel/WeaponShop/WeaponPrice/label";
    
    private const string GO_REMAINING_AMMO = "Camera/Anchor/Panel/WeaponShop/RemainingAmmoLabels";
    private const string LBL_AMMO_NAME = "Camera/Anchor/Panel/WeaponShop/RemainingAmmoLabels/BulletName";
    private const string LBL_AMMO_COUNT = "Camera/Anchor/Panel/WeaponShop/RemainingAmmoLabels/BulletCount";

    //Window
    private const string GO_WINDOW = "Camera/Anchor/Panel/Others/Window/";
    private const string BTN_CLOSE = "Camera/Anchor/Panel/Others/Window/btn_close";
    private const string GO_WINOW_REDBG = "Camera/Anchor/Panel/Others/Window/Red_Background";
    private const string LBL_REMAINING_BLOODPOINTS = "Camera/Anchor/Panel/Others/Window/RemainingBloodPoints/Value";

    public GameObject StoreGO;
    
    public override void CreateGUI()
    {
        StoreGO = LoadGUI(PREFAB_NAME);
        AddButtons(StoreGO);
        AddLabels(StoreGO);
        InitSpriteLocalization(StoreGO);
    }

    /// <summary>
    /// Add labels
    /// </summary>
    /// <param name='parent'>
    /// Parent.
    /// </param>
    private void AddLabels(GameObject parent)
    {
        AddLabel (LBL_PRICE_WEAPON, parent);
        AddLabel(LBL_REMAINING_BLOODPOINTS, parent);
        AddLabel(LBL_AMMO_COUNT, parent);
        AddLabel(LBL_AMMO_NAME, parent);        
    }

    /// <summary>
    /// Adds the buttons.
    /// </summary>
    /// <param name='parent'>
    /// Parent.
    /// </param>
    private void AddButtons(GameObject parent)
    {
        // Tabs
        AddButton(BTN_BLOODPOINTS_TAB, parent);
        AddButton(BTN_MISC_TAB, parent);
        AddButton(BTN_WEAPONS_TAB, parent);

        // Bloodpoints Shop
        AddButton(BTN_001000_BP, parent);
        AddButton(BTN_005000_BP, parent);
        AddButton(BTN_010000_BP, parent);
        AddButton(BTN_025000_BP, parent);
        AddButton(BTN_050000_BP, parent);
        AddButton(BTN_100000_BP, parent);

        // Misc Shop
        AddButton(BTN_BOOSTER_MISC, parent);
		AddButton(BTN_SLOTMACHINE_MISC, parent);
		AddButton(BTN_TIMEEXTENSION_MISC, parent);
        AddButton(BTN_AMMO_A_MISC, parent);
        AddButton(BTN_AMMO_B_MISC, parent);
        AddButton(BTN_AMMO_C_MISC, parent);

        // Weapons Shop
        AddButton(BTN_BUY_EQUIP_EQUIPPED_WEAPON, parent);
        AddButton(BTN_NEXT_WEAPON, parent);
        AddButton(BTN_PREVIOUS_WEAPON, parent);
        AddButton(GO_WEAPON_SHOP, parent);

        AddButton(GO_BLOODPOINTS_SHOP, parent);
        AddButton(GO_MISC_SHOP, parent);
        AddButton(GO_ITEMLIST_WEAPON, parent);
        AddButton(GO_TABS, parent);
        AddButton(GO_ITEMGRID_WEAPON, parent);

        AddButton(BTN_CLOSE, parent);
        AddButton(GO_PRICE_WEAPON, parent);
        AddButton(GO_WINOW_BLACKBG, parent);
        AddButton(GO_WINOW_REDBG, parent);
        AddButton(GO_PANEL_NAME, parent);
        AddButton(GO_OTHERS, parent);

        AddButton(GO_REMAINING_AMMO, parent);
    }

    /// <summary>
    /// Initializes the sprite localization.
    /// </summary>
    /// <param name="parent">Parent.</param>
    protected void InitSpriteLocalization(GameObject parent)
    {
        AddSprite(LSPRITE_AMMO_A, parent);
        AddSprite(LSPRITE_AMMO_B, parent);
        AddSprite(LSPRITE_AMMO_C, parent);
		AddSprite(LSPRITE_BOOSTER, parent);
		AddSprite(LSPRITE_COMMING_SOON, parent);
		
		StartLocalizingSprites();
    }
    
    /// <summary>
    /// Adds button click handler.
    /// </summary>
    /// <param name='type'>Type.</param>
    /// <param name='handler'>Handler.</param>
    public void AddStoreButtonClickHandler(StoreButtonType type, UIEventListener.VoidDelegate handler)
    {
        switch (type)
        {

            case StoreButtonType.Close:
                AddButtonClickHandler(BTN_CLOSE, handler);
                break;

            case StoreButtonType.MiscTab:
                AddButtonClickHandler(BTN_MISC_TAB, handler);
                break;
        
			case StoreButtonType.MiscBooster:
				AddButtonClickHandler(BTN_BOOSTER_MISC, handler);
				break;
			
			case StoreButtonType.MiscSlotMachine:
				AddButtonClickHandler(BTN_SLOTMACHINE_MISC, handler);
				break;
			
			case StoreButtonType.MiscTimeExtension:
				AddButtonClickHandler(BTN_TIMEEXTENSION_MISC, handler);
				break;
			
            case StoreButtonType.MiscAmmoA:
                AddButtonClickHandler(BTN_AMMO_A_MISC, handler);
                break;
        
            case StoreButtonType.MiscAmmoB:
                AddButtonClickHandler(BTN_AMMO_B_MISC, handler);
                break;

            case StoreButtonType.MiscAmmoC:
                AddButtonClickHandler(BTN_AMMO_C_MISC, handler);
                break;

            case StoreButtonType.BloodPointsTab:
                AddButtonClickHandler(BTN_BLOODPOINTS_TAB, handler);
                break;

            case StoreButtonType.BloodPoints1000:
                AddButtonClickHandler(BTN_001000_BP, handler);
                break;

            case StoreButtonType.BloodPoints5000:
                AddButtonClickHandler(BTN_005000_BP, handler);
                break;

            case StoreButtonType.BloodPoints10000:
                AddButtonClickHandler(BTN_010000_BP, handler);
                break;

            case StoreButtonType.BloodPoints25000:
                AddButtonClickHandler(BTN_025000_BP, handler);
                break;

            case StoreButtonType.BloodPoints50000:
                AddButtonClickHandler(BTN_050000_BP, handler);
                break;

            case StoreButtonType.BloodPoints100000:
                AddButtonClickHandler(BTN_100000_BP, handler);
                break;

            case StoreButtonType.WeaponsTab:
                AddButtonClickHandler(BTN_WEAPONS_TAB, handler);
                break;

            case StoreButtonType.WeaponsBuyEquipEquipped:
                AddButtonClickHandler(BTN_BUY_EQUIP_EQUIPPED_WEAPON, handler);
                break;

            case StoreButtonType.WeaponsNext:
                AddButtonClickHandler(BTN_NEXT_WEAPON, handler);
                break;

            case StoreButtonType.WeaponsPrevious:
                AddButtonClickHandler(BTN_PREVIOUS_WEAPON, handler);
                break;

            default:                    
                break;
        }
    }

    /// <summary>
    /// Gets the button go.
    /// </summary>
    /// <param name='type'>Type.</param>
    public GameObject getButtonGO(StoreButtonType type)
    {
        switch (type)
        {

            case StoreButtonType.Close:
                return GetButton(BTN_CLOSE);

            case StoreButtonType.MiscTab:
                return GetButton(BTN_MISC_TAB);

		    case StoreButtonType.MiscBooster:
			    return GetButton(BTN_BOOSTER_MISC);
			
		    case StoreButtonType.MiscSlotMachine:
			    return GetButton(BTN_SLOTMACHINE_MISC);
			
		    case StoreButtonType.MiscTimeExtension:
			    return GetButton(BTN_TIMEEXTENSION_MISC);

            case StoreButtonType.MiscAmmoA:
                return GetButton(BTN_AMMO_A_MISC);
		
		    case StoreButtonType.MiscAmmoB:
                return GetButton(BTN_AMMO_B_MISC);

            case StoreButtonType.MiscAmmoC:
                return GetButton(BTN_AMMO_C_MISC);

            case StoreButtonType.BloodPointsTab:
                return GetButton(BTN_BLOODPOINTS_TAB);

            case StoreButtonType.BloodPoints1000:
                return GetButton(BTN_001000_BP);

            case StoreButtonType.BloodPoints5000:
                return GetButton(BTN_005000_BP);

            case StoreButtonType.BloodPoints10000:
                return GetButton(BTN_010000_BP);

            case StoreButtonType.BloodPoints25000:
                return GetButton(BTN_025000_BP);

            case StoreButtonType.BloodPoints50000:
                return GetButton(BTN_050000_BP);

            case StoreButtonType.BloodPoints100000:
                return GetButton(BTN_100000_BP);

            case StoreButtonType.WeaponsTab:
                return GetButton(BTN_WEAPONS_TAB);

            case StoreButtonType.WeaponsBuyEquipEquipped:
                return GetButton(BTN_BUY_EQUIP_EQUIPPED_WEAPON);

            case StoreButtonType.WeaponsNext:
                return GetButton(BTN_NEXT_WEAPON);

            case StoreButtonType.WeaponsPrevious:
                return GetButton(BTN_PREVIOUS_WEAPON);

            default:
                break;
        }

        return null;
    }

    /// <summary>
    /// Gets the blood points tab sprite.
    /// </summary>
    /// <returns>
    /// The blood points tab sprite.
    /// </returns>
    public UISprite getBloodPointsTabSprite()
    {
        return GetButton(BTN_BLOODPOINTS_TAB).GetComponentInChildren<UISprite>();
    }

    /// <summary>
    /// Gets the misc tab sprite.
    /// </summary>
    /// <returns>
    /// The misc tab sprite.
    /// </returns>
    public UISprite getMiscTabSprite()
    {
        return GetButton(BTN_MISC_TAB).GetComponentInChildren<UISprite>();
    }

    /// <summary>
    /// Gets the weapons tab sprite.
    /// </summary>
    /// <returns>
    /// The weapons tab sprite.
    /// </returns>
    public UISprite getWeaponsTabSprite()
    {
        return GetButton(BTN_WEAPONS_TAB).GetComponentInChildren<UISprite>();
    }
    
    /// <summary>
    /// Gets the buy equip equipped button.
    /// </summary>
    /// <returns>
    /// The buy equip equipped button.
    /// </returns>
    public GameObject getBuyEquipEquippedButton()
    {
        return GetButton(BTN_BUY_EQUIP_EQUIPPED_WEAPON);
    }

    /// <summary>
    /// Gets the ammo A button.
    /// </summary>
    /// <returns>
    /// The ammo A button.
    /// </returns>
    public GameObject getAmmoAButton()
    {
        return GetButton(BTN_AMMO_A_MISC);
    }

    /// <summary>
    /// Gets the ammo B button.
    /// </summary>
    /// <returns>
    /// The ammo B button.
    /// </returns>
    public GameObject getAmmoBButton()
    {
        return GetButton(BTN_AMMO_B_MISC);
    }

    /// <summary>
    /// Gets the ammo C button.
    /// </summary>
    /// <returns>
    /// The ammo C button.
    /// </returns>
    public GameObject getAmmoCButton()
    {
        return GetButton(BTN_AMMO_C_MISC);
    }

    /// <summary>
    /// Gets the misc shop GO.
    /// </summary>
    /// <returns>
    /// The misc shop GO.
    /// </returns>
    public GameObject getMiscShopGO()
    {
        return GetButton(GO_MISC_SHOP);
    }

    /// <summary>
    /// Gets the weapon shop GO.
    /// </summary>
    /// <returns>
    /// The weapon shop GO.
    /// </returns>
    public GameObject getWeaponShopGO()
    {
        return GetButton(GO_WEAPON_SHOP);
    }

    /// <summary>
    /// Gets the bloodpoints shop G.
    /// </summary>
    /// <returns>
    /// The bloodpoints shop G.
    /// </returns>
    public GameObject getBloodpointsShopGO()
    {
        return GetButton(GO_BLOODPOINTS_SHOP);
    }

    /// <summary>
    /// Gets the weapon item list GO.
    /// </summary>
    /// <returns>
    /// The weapon item list GO.
    /// </returns>
    public GameObject getWeaponItemListGO()
    {
        return GetButton(GO_ITEMLIST_WEAPON);
    }

    /// <summary>
    /// Gets the weapon item grid GO.
    /// </summary>
    /// <returns>
    /// The weapon item grid GO.
    /// </returns>
    public GameObject getWeaponItemGridGO()
    {
        return GetButton(GO_ITEMGRID_WEAPON);
    }

    /// <summary>
    /// Gets the weapon shop price label.
    /// </summary>
    /// <returns>
    /// The weapon shop price label.
    /// </returns>
	public UILabel getWeaponShopPriceLabel()
    {
        return GetLabel(LBL_PRICE_WEAPON);
    }

    public UILabel getRemainingBloodPointLabel()
    {
        return GetLabel(LBL_REMAINING_BLOODPOINTS);
    }

    /// <summary>
    /// Gets the weapon shop price GO.
    /// </summary>
    /// <returns>
    /// The weapon shop price GO.
    /// </returns>
    public GameObject getWeaponShopPriceGO()
    {
        return GetButton(GO_PRICE_WEAPON);		
    }

    /// <summary>
    /// Gets the black background GO.
    /// </summary>
    /// <returns>
    /// The black background GO.
    /// </returns>
    public GameObject getBlackBackgroundGO()
    {
        return GetButton(GO_WINOW_BLACKBG);
    }

    /// <summary>
    /// Gets the red background GO.
    /// </summary>
    /// <returns>
    /// The red background GO.
    /// </returns>
    public GameObject getRedBackgroundGO()
    {
        return GetButton(GO_WINOW_REDBG);
    }

    /// <summary>
    /// Gets the panel GO.
    /// </summary>
    /// <returns>
    /// The panel GO.
    /// </returns>
    public GameObject getPanelGO()
    {
        return GetButton(GO_PANEL_NAME);
    }

    /// <summary>
    /// Gets the UI transition list.
    /// </summary>
    /// <returns>
    /// The UI transition list.
    /// </returns>
    public List<GameObject> getUITransitionList()
    {            
        GameObjectList list = StoreGO.GetComponent<GameObjectList>();
        return list.List;
    }

    /// <summary>
    /// Gets the others GO.
    /// </summary>
    /// <returns>
    /// The others GO.
    /// </returns>
    public GameObject getOthersGO()
    {
        return GetButton(GO_OTHERS);
    }

    /// <summary>
    /// Gets the weapon bullet name label.
    /// </summary>
    /// <returns>
    /// The weapon bullet name label.
    /// </returns>
    public UILabel getWeaponBulletNameLabel()
    {
        return GetLabel(LBL_AMMO_NAME);
    }

    /// <summary>
    /// Gets the weapon bullet count label.
    /// </summary>
    /// <returns>
    /// The weapon bullet count label.
    /// </returns>
    public UILabel getWeaponBulletCountLabel()
    {
        return GetLabel(LBL_AMMO_COUNT);
    }

    /// <summary>
    /// Gets the weapon remaining ammo GO.
    /// </summary>
    /// <returns>
    /// The weapon remaining ammo GO.
    /// </returns>
    public GameObject getWeaponRemainingAmmoGO()
    {
        return GetButton(GO_REMAINING_AMMO);
    }

    /// <summary>
    /// Gets the remaining U I label.
    /// </summary>
    /// <returns>
    /// The remaining U I label.
    /// </returns>
    /// <param name='type'>Button Type.</param>
    public UILabel getRemainingUILabel(StoreButtonType type)
    {
        if (type == StoreButtonType.MiscAmmoA || 
            type == StoreButtonType.MiscAmmoB || 
            type == StoreButtonType.MiscAmmoC || 
            type == StoreButtonType.MiscBooster)
        {
            return getButtonGO(type).transform.FindChild("Remaining").GetComponent<UILabel>();
        }
        else 
        {
            Debug.LogWarning("getRemainingUILabel is for Misc Selected Misc Items only");
        }

        return null;
    }
}
