/*
 * Drives the weapon store screen as a game state. OnStart builds the view, attaches a
 * StoreWeaponVC holding a weapon record to each item button and wires the button handlers; after a
 * 0.1s timer it refreshes the page, and OnUpdate then refreshes it every frame. The refresh reads
 * whichever item the center-on-child grid has centered. From that item's weapon it sets the arrow
 * visibility, the buy or equip buttons, the price and the ammo. Buying weapons or ammo spends
 * blood points through the data controller and saves the account, and the paging buttons move the
 * drag panel in fixed steps. OnPause and OnResume remove and re-add the handlers, and OnEnd
 * destroys the view.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class WeaponMenuState : BasicGameState
{
		private const int BULLET_AMOUNT = 1000;
		private const int BULLET_PRICE = 500;
		private const float FADEINOUT_INTERVAL = 0.5f;

		private WeaponMenuView _weaponView;
		private float _nextPanel;
		private int _count;
		private int _totalItemCount;
		private long _bloodPoints;
		private float _nexposValue;
		private int _normalWeaponCount;

		private UIDraggablePanel _dragPanelList;
		private UICenterOnChild _centerOnChild;
		private StoreWeaponVC _storeWeaponVC;
		private GameObject _weaponDotPage;

		private List<float> _weapomItemOffset;
		private List<PlayerWeaponDC> _weaponList = new List<PlayerWeaponDC> ();

		private PlayerWeaponDC _currentWeaponEquipped;

		private bool _isMoving;
		private MonoTimer _initTimer;

		public WeaponMenuState(GameStateManager stateManager, PlayerDataController dataController) : base(stateManager, dataController)
		{
				Debug.Log ("WEAPON SCREEN");
		}

		public override void OnStart ()
		{
				InitializeScene ();

				// The timer lives on a temporary GameObject, which onTimeEnded destroys after
				// unsubscribing.
				GameObject go = new GameObject();
				_initTimer = go.AddComponent<MonoTimer>();
				_initTimer.setTimer( 0.1f );
				_initTimer.isEnabled = true;
				_initTimer.timeSignal.add(onTimeEnded);
		}

		void onTimeEnded( object obj )
		{
				_initTimer.timeSignal.remove( onTimeEnded );
				UnityEngine.Object.DestroyImmediate(_initTimer.gameObject);
				_initTimer = null;
				PageEnable();
		}

		public override void OnUpdate ()
		{
				PageEnable ();
		}

		public override void OnEnd ()
		{
				CleanUpScene ();
		}

		public override void OnPause ()
		{
				RemoveListeners ();
		}

		public override void OnResume ()
		{
				AddListeners ();
		}

		protected void InitializeScene ()
		{
				// Order matters: the view must exist before weapon values are attached to its
				// items, and the centered item's StoreWeaponVC read below exists only after
				// InitializeWeaponValue.
				CreateGUI ();
				InitializeWeaponValue ();
				AddListeners ();
				TweenAlpha.Begin (_weaponView.GetWeaponPanel (), FADEINOUT_INTERVAL, 1.0f);
				_nextPanel = 0.0f;
				_count = 0;
				// This is the drag amount per item; paging sets the panel to the item index times
				// this value, plus or minus one step.
				_nexposValue = 0.22342f;
				_normalWeaponCount = 2;
				// Each entry into this state credits 100000 blood points to the account before the
				// balance is cached.
				mDataController.addBloodPoints (100000);
				_bloodPoints = mDataController.getPlayerAccountData ().bloodPoints;
				_dragPanelList = _weaponView.GetPanelItemList ().GetComponent<UIDraggablePanel> ();
				_centerOnChild = _weaponView.GetPanelItemGrid ().GetComponent<UICenterOnChild> ();
				_weaponDotPage = _weaponView.GetButtonDotPage ();
			_weapomItemOffset = _weaponView.getItemOffset();
				_storeWeaponVC = _centerOnChild.centeredObject.GetComponent<StoreWeaponVC> ();
				setCurrentWeaponDisplay ();
				_weaponView.SetRemainingBloopPoints (_bloodPoints);
				Debug.Log ("My Remaining Blood Point is:" + _bloodPoints);
				_weaponDotPage.SetActive (false);
		}

		private void setCurrentWeaponDisplay()
		{
				PlayerWeaponDC temp = mDataController.getWeaponByID (mDataController.getCurrentWeapon ().id);
				// When the current weapon is a knife or a shotgun, the Glock17 record is kept as
				// the equipped weapon instead.
				if (temp.gunType == GunType.Knife || temp.gunType == GunType.Shotgun) {
						_currentWeaponEquipped = mDataController.getWeaponByType(GunType.Glock17);
				} else {
						_currentWeaponEquipped = temp;
				}

		}

		protected void CleanUpScene ()
		{
				RemoveListeners ();
				UnityEngine.Object.Destroy (_weaponView.GUIObject);
		}

		protected void CreateGUI ()
		{
				_weaponView = new WeaponMenuView ();
				_weaponView.CreateGUI ();
		}

		protected void AddListeners ()
		{
				_weaponView.AddCloselickHandler (OnclickButtonClose);
				_weaponView.AddBuyClickHandler (OnclickButtonBuy);
				_weaponView.AddBuyBloodPointsClickHandler (OnClickButtonBuyBloodPoints);
				_weaponView.AddEquipClickHandler (OnClickButtonEquip);
				_weaponView.AddBuyBulletClickHandler (OnClickBuyBullet);
				_weaponView.AddButtonLeftClickHandler (OnclickLeftButton);
				_weaponView.AddButtonRightClickHandler (OnclickRightButton);
		}

		protected void RemoveListeners ()
		{
				_weaponView.RemoveButtonHandlers ();
		}

		private void GetWeaponDict ()
		{
				// Copies every dictionary value into _weaponList in enumeration order; the list is
				// not cleared, so a second call appends the values again.
				Dictionary<string, PlayerWeaponDC> allweapons = mDataController.getPlayerAccountData ().weaponsDict;
				foreach (KeyValuePair<string, PlayerWeaponDC> weapon in allweapons) {
						_weaponList.Add (weapon.Value);
				}
		}

		private void InitializeWeaponValue ()
		{
				GetWeaponDict ();
				// Item buttons 0 to 4 take weapon list entries 3, 2, 5, 6 and 4; any further item
				// reuses the previous weapon, and the initial entry 0 is always overwritten. The
				// list needs at least seven weapons.
				PlayerWeaponDC weaponData = _weaponList [0];
				_totalItemCount = getCurrentItem ().Count;
				for (int i = 0; i < _totalItemCount; i++) {
						GameObject item = getCurrentItem () [i];
			if( i == 0) {
				weaponData = _weaponList[3];
			} else if( i == 1) {
				weaponData = _weaponList[2];
			} else if( i == 2) {
				weaponData = _weaponList[5];
			} else if( i == 3) {
				weaponData = _weaponList[6];
			} else if( i == 4) {
				weaponData = _weaponList[4];
			}
						// index lets getItemIndex recover the position of whichever item is
						// centered.
						StoreWeaponVC weaponstore = item.AddComponent<StoreWeaponVC> ().GetComponent<StoreWeaponVC> ();
						weaponstore.index = i;
						weaponstore.weaponDC = weaponData;
				}
		}

		private void OnclickButtonClose (GameObject go)
		{
				mStateManager.PopState ();		
		}

		private void OnclickButtonBuy (GameObject go)
		{
				// The price check uses the cached balance, which is refreshed from the account
				// after the purchase.
				if (_bloodPoints >= _storeWeaponVC.weaponDC.bloodPointsPrice) {
						mDataController.setWeaponDirty(true);
						mDataController.unlockWeaponByID (_storeWeaponVC.weaponDC.id);
						mDataController.removeBloodPoints (_storeWeaponVC.weaponDC.bloodPointsPrice);
						_bloodPoints = mDataController.getPlayerAccountData ().bloodPoints;
						_weaponView.SetRemainingBloopPoints (_bloodPoints);
						mDataController.saveAccountData ();
				} else {
						Debug.Log ("You don't have enough blood points!" + _bloodPoints);
				}
		}

		private void OnClickButtonEquip (GameObject go)
		{
				mDataController.setWeaponDirty(true);
				mDataController.setCurrentWeapon(_storeWeaponVC.weaponDC.gunType);
				Debug.Log ("CURRENT WEAPON: " + mDataController.getCurrentWeapon ());
		}

		private void OnClickButtonBuyBloodPoints (GameObject go)
		{
				Debug.Log ("Clicked on " + go.name);
		}

		private void OnClickBuyBullet (GameObject go)
		{
				Debug.Log (_storeWeaponVC.weaponDC.ammoMax);
				Debug.Log (mDataController.getPlayerAccountData().bloodPoints + " : " + BULLET_PRICE);
				Debug.Log (_storeWeaponVC.weaponDC.ammoMax +  " : " + BULLET_AMOUNT);

				// The two branches together reduce to ammoMax below 1000, since any value at or
				// below zero also passes; each purchase adds 1000 rounds for 500 points.
				if (_storeWeaponVC.weaponDC.ammoMax < BULLET_AMOUNT && _storeWeaponVC.weaponDC.ammoMax > 0 
						|| _storeWeaponVC.weaponDC.ammoMax <= 0 ) {
						if (mDataController.getPlayerAccountData ().bloodPoints >= BULLET_PRICE) {
								Debug.Log ("BUY BULLET");
								mDataController.setWeaponDirty(true);
								AddAmmoBullet ();
								mDataController.saveAccountData ();
						}
				}

		}

		private void OnclickLeftButton (GameObject go)
		{
				// If dragging changed the centered item since the last click, the step restarts
				// from that item; for example, with item 2 centered, the drag amount becomes
				// 0.22342*2 - 0.22342 = 0.22342.
				if (_count != getItemIndex ()) {
						_nextPanel = _nexposValue * getItemIndex ();
						_nextPanel -= _nexposValue;
						_count = getItemIndex ();
				} else {
						_nextPanel -= _nexposValue;
				}
				_dragPanelList.SetDragAmount (_nextPanel, 0, false);
				// Fires the panel's drag-finished callback as if the user had dragged it.
				_dragPanelList.onDragFinished.Invoke();
				goToPrev ();
		}

		private void OnclickRightButton (GameObject go)
		{
				if (_count != getItemIndex ()) {
						_nextPanel = _nexposValue * getItemIndex ();
						_nextPanel += _nexposValue;
						_count = getItemIndex();
				}else {
						_nextPanel += _nexposValue;
				}
				
				_dragPanelList.SetDragAmount (_nextPanel, 0, false);
				_dragPanelList.onDragFinished.Invoke();
				goToNext ();
		}

		private List<GameObject> getCurrentItem ()
		{
				return _weaponView.getItemButtonList ();
		}

		private float getCurrentItemOffset ()
		{
				return _weapomItemOffset [getItemIndex ()];
		}
		
		private void goToNext ()
		{
				// _count stays within 0.._totalItemCount-1, but arrow visibility follows the
				// centered item rather than _count.
				if (_count < _totalItemCount - 1) {
						_count += 1;
				} 
				PageEnable ();
		}
		
		private void goToPrev ()
		{
				if (_count > 0) {
						_count -= 1;
				}
				PageEnable ();
		}

		/// <summary>
		/// The left arrow hides at the first item and the right arrow at the last; _storeWeaponVC
		/// is re-read here so that the button handlers act on the centered weapon.
		/// </summary>
		private void PageEnable ()
		{
			_weaponDotPage.SetActive( false );
				_storeWeaponVC = _centerOnChild.centeredObject.GetComponent<StoreWeaponVC> ();
				if (getItemIndex () <= 0) {
						_weaponView.GetButtonLeft ().SetActive (false);
				} else {
						_weaponView.GetButtonLeft ().SetActive (true);
				}

				if (getItemIndex () >= _totalItemCount - 1) {
						_weaponView.GetButtonRight ().SetActive (false);
				} else {
						_weaponView.GetButtonRight ().SetActive (true);
				}

				// Locked weapons show only Buy; unlocked weapons show Equip and bullet purchase,
				// and Equip is disabled when the weapon is already the current one.
				if (_storeWeaponVC.weaponDC.isLocked) {
						_weaponView.ShowBuyButton (true);
						_weaponView.ShowEquipButton (false);
						_weaponView.ShowBuyBullet (false);
				} else {
						_weaponView.ShowBuyButton (false);
						_weaponView.ShowEquipButton (true);
						_weaponView.ShowBuyBullet (true);
						if (_storeWeaponVC.weaponDC.gunType != mDataController.getCurrentWeapon().gunType) {
								_weaponView.EnableEquipButton (true);              
						} else {
								_weaponView.EnableEquipButton (false);
						}
				
						// This is the same test as in OnClickBuyBullet, which works out to ammoMax
						// below BULLET_AMOUNT.
						if (_storeWeaponVC.weaponDC.ammoMax > 0 && _storeWeaponVC.weaponDC.ammoMax < BULLET_AMOUNT 
								|| _storeWeaponVC.weaponDC.ammoMax <= 0) {
								_weaponView.SetBulletType (_storeWeaponVC.weaponDC.weaponType, true);
						} else {
								_weaponView.SetBulletType (_storeWeaponVC.weaponDC.weaponType, false);
						}		
				}



				_weaponView.SetItemPrice (_storeWeaponVC.weaponDC.bloodPointsPrice);
				_weaponView.SetAmmoLeftAmount (_storeWeaponVC.weaponDC.ammoMax);

		}

		private int getItemIndex ()
		{
				int index = _centerOnChild.centeredObject.GetComponent<StoreWeaponVC> ().index;
				return index;
		}

		private void AddAmmoBullet ()
		{
				mDataController.setWeaponDirty(true);
				_storeWeaponVC.weaponDC.ammoMax += BULLET_AMOUNT;
				mDataController.removeBloodPoints (BULLET_PRICE);
				_bloodPoints = mDataController.getPlayerAccountData ().bloodPoints;
				// With an empty magazine, one full round is moved from the new reserve into
				// ammoLeft; for example, ammoMax 0 and ammoMaxRound 8 end as 992 in reserve and 8
				// loaded.
				if (_storeWeaponVC.weaponDC.ammoLeft <= 0) {
						_storeWeaponVC.weaponDC.ammoMax -= _storeWeaponVC.weaponDC.ammoMaxRound;
						_storeWeaponVC.weaponDC.ammoLeft = _storeWeaponVC.weaponDC.ammoMaxRound;
				}
				_weaponView.SetRemainingBloopPoints (_bloodPoints);
				_weaponView.SetAmmoLeftAmount (_storeWeaponVC.weaponDC.ammoMax);
		}

}
