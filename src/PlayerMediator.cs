/*
 * Drives the player character during a run by linking a PlayerControlView (movement, animation,
 * colliders) with a PlayerWeaponView (firing, bullets, muzzle effects), along with bullet and
 * weapon repositories and a muzzle timer. Initialize(PlayerCharacterDO, enemy) must run before any
 * other call, and UpdateState then advances both views and the timer each frame. Speed, boost and
 * shield setters recompute RunSpeed from the PlayerCharacterDO values. The weapon methods rebuild
 * pooled bullets and reassign holders and muzzle effects whenever the equipped weapon changes.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerMediator : IController
{
		public bool isInitialized { get; set; }

		public bool isRunning { get; set; }

		public bool isDestroyed { get; set; }

		private PlayerControlView _playerControlView;
		private PlayerWeaponView _playerWeaponView;

		private PlayerCharacterDO _playerInfo;

		private List<PlayerWeaponDC> _equippedWeapons = new List<PlayerWeaponDC>();

		private bool holderIsCenter = false;
		private GameObject _bulletCenterHolder;
		private BulletRepository _bulletRep;
		private WeaponRepository _wr;
		private WeaponHolder _wh;
		private Timer _muzzleTimer;

		public void Initialize ()
		{
		
		}

		/// <summary>
		/// The order is required: the weapon view takes its player object from the control view,
		/// initBulletGenerator hands the control view its weapon holder, and initWeaponHolder needs
		/// both the BulletPos object found here and the bullet repository already built.
		/// </summary>
		public  void Initialize (PlayerCharacterDO playerInfo, GameObject enemy)
		{
				_playerInfo = playerInfo;

				InitPlayerControlView (enemy);
				_bulletCenterHolder = GameObject.Find ("BulletPos");
				InitPlayerWeaponView (enemy);
				initBulletGenerator ();
				initWeaponHolder ();
				initTimers ();
				addSignals ();
		}

		public void addSignals ()
		{
		}

		public void removeSignals ()
		{
				
		}

		public void StartState ()
		{

		}

		public void StopState ()
		{

		}

		public void stopMovement(){
			_playerControlView.StopMovement (true);
		}

		public void UpdateState ()
		{
				_playerControlView.DoUpdate ();
				_playerWeaponView.update ();
				updateTimers();
		}

		private void updateTimers(){
			if(_muzzleTimer != null){
				_muzzleTimer.update();
			}
		}

		public void DrawGUI ()
		{
				_playerControlView.DrawGUI ();
		}

		public void Destroy ()
		{
				removeSignals ();
		}

		

		/// <summary>
		/// canBoost true means no boost is active, so the bonus is zero; otherwise the
		/// distance-limit bonus takes precedence over the boost bonus. With runSpeed 10 and
		/// boostSpeedIncrease 4 during a boost that is not at the limit, RunSpeed becomes 14.
		/// </summary>
		public void updateSpeedIncrease(){
		_playerControlView.RunSpeed = _playerInfo.runSpeed + (
				(_playerInfo.canBoost)?0:
				(_playerInfo.atDistLimit)?_playerInfo.wolfExtraSpeed:
			    _playerInfo.boostSpeedIncrease);
		}

		public void setSpeedToNormal(){
			_playerControlView.RunSpeed = _playerInfo.runSpeed;
		}

		/// <summary>
		/// Ending a boost turns the QTE obstacle collider back on at once. The regular obstacle
		/// collider is re-enabled only through static_coroutine, which calls obstacleColliderEnable
		/// by name with 2f passed, so renaming that method breaks this call. canBoost is kept as
		/// the inverse of the boost state for updateSpeedIncrease.
		/// </summary>
		public void setBoost(bool isBoost){
			_playerControlView.IsShield = isBoost;
			_playerControlView.qteObstacleColliderEnable(!isBoost);
			if(!isBoost){
				object[] param1 = {true};
				static_coroutine.getInstance.DoReflection (_playerControlView, "obstacleColliderEnable", param1, 2f);
				_playerControlView.setHitEffect(WeaponSizeType.BigGuns);
			}
			else {
				_playerControlView.obstacleColliderEnable(!isBoost);
			}
			_playerControlView.RunSpeed = _playerInfo.runSpeed + (isBoost?_playerInfo.boostSpeedIncrease:0);
			_playerInfo.canBoost = !isBoost;
		}

		public void setBoostOnDistanceLimit(bool isBoost){
			_playerControlView.RunSpeed = _playerInfo.runSpeed + (isBoost?_playerInfo.wolfExtraSpeed:0);
			_playerInfo.atDistLimit = isBoost;
		}

		/// <summary>
		/// While shielded, the player's PlayerCollider is disabled and canShield is false.
		/// </summary>
		public void setShield(bool isShield){
			GetPlayer().GetComponent<PlayerCollider>().isEnabled = !isShield;
			_playerInfo.canShield = !isShield;
			_playerControlView.IsShield = isShield;
		}

		private void initTimers(){
			_muzzleTimer = new Timer ();
		}

		private void InitPlayerControlView (GameObject enemy)
		{
				_playerControlView = new PlayerControlView ();
				_playerControlView.Gravity = _playerInfo.gravity;
				_playerControlView.RunSpeed = _playerInfo.runSpeed;
				_playerControlView.JumpSpeed = _playerInfo.jumpSpeed;
				_playerControlView.LateralSpeed = _playerInfo.lateralSpeed;
				_playerControlView.GyroThreshold = _playerInfo.gyroThreshold;
				_playerControlView.Initialize (enemy);
				
		}

		private void initBulletGenerator ()
		{
				_bulletRep = new BulletRepository ();
				_bulletRep.init ();

				_wr = new WeaponRepository ();
				_wr.weaponHolder = GameObject.Find ("WeaponHolder");
				_wr.init ();

				// The control view receives the asset of whichever weapon the repository reports
				// as current after its init.
				_playerControlView.setWeaponHolder (_wr.weaponAssetsDict [_wr.currentWeapon]);
		}

		private void initWeaponHolder(){
			_wh = new WeaponHolder ();
			if (holderIsCenter) {
				_wh.isCenterHolder = true;
				_wh.centerBulletHolder = _bulletCenterHolder;
			} else {
				_wh.isCenterHolder = false;
			}

			_wh.init ();
			_bulletRep.weaponHolder = _wh;
		}

		private void InitPlayerWeaponView (GameObject enemy)
		{
				_playerWeaponView = new PlayerWeaponView ();
				_playerWeaponView.init (enemy, GetPlayer ());
		}

		#region publicMethods
		#region Actions

		public void Jump ()
		{
			if(_playerWeaponView.CanJump){
				_playerWeaponView.disableMuzzleFX();
				_playerControlView.Jump ();
			}
		}

		public void disableMuzzleFX(){
			_playerWeaponView.disableMuzzleFX ();
		}

		public void FireWeapon (bool pressed, GunType type)
		{
				_playerControlView.RapidFire = pressed;
				_playerWeaponView.fireWeapon (pressed);

				if(_playerWeaponView.CanShoot){
					_playerWeaponView.updateBulletPos();
				}
		}

		public void fireWeaponAnimation (WeaponSizeType size){
				_playerControlView.fireWeapon (size);

				// Knife attacks skip the muzzle delay; for guns, jumping is blocked and
				// enableMuzzleFire runs when the 0.1 s timer fires.
				if(_wr.currentWeapon != GunType.Knife){
					enableMuzzleTimer ();
				}
		}

		private void enableMuzzleTimer(){
			_playerWeaponView.CanJump = false;
			_muzzleTimer.isEnabled = true;
			_muzzleTimer.setTimer (0.1f);
			_muzzleTimer.timeSignal.add(onMuzzleFireTimerDone);
		}

		/// <summary>
		/// The handler removes itself and resets and disables the timer, so each enableMuzzleTimer
		/// call registers a fresh handler for a single shot.
		/// </summary>
		private void onMuzzleFireTimerDone(object obj){
			_playerWeaponView.enableMuzzleFire ();

			_muzzleTimer.timeSignal.remove(onMuzzleFireTimerDone);
			_muzzleTimer.resetTimer();

			_muzzleTimer.isEnabled = false;
		}

		public void Maneuver (float a)
		{
				_playerControlView.Maneuver (a);
		}

		public void HitObstacle (ObstacleType o, WeaponSizeType size)
		{
				_playerControlView.HitObstacle (o, size);
		}


		/// <summary>
		/// Clears the rapid-fire and fired flags, then rebuilds the bullet pool with 20 bullets in
		/// Slot1 for this gun, destroying bullets in every other slot. Non-knife weapons need a
		/// child named gun under their asset for the muzzle effect. A weapon with no bullets gets a
		/// new empty GameObject as its holder.
		/// </summary>
		public void SelectWeapon (PlayerWeaponDC w)
		{
				_playerControlView.RapidFire = _playerControlView._hasFired = false;
				updateSingleBulletAssets (w, 20);
				_playerWeaponView.setCurrentWeapon (w);
				List<BulletVC> v = _bulletRep.getBulletListOnWeapon (w.gunType);
				_playerWeaponView.setCurrentBullet (v);
				_wr.enableWeapon (w.gunType);

				_playerControlView.changeWeapon ();

				if (w.gunType != GunType.Knife) {
						GameObject muzzle = _wr.weaponAssetsDict [_wr.currentWeapon].gameObject.transform.FindChild ("gun").gameObject;
						_playerWeaponView.setMuzzleEffects (muzzle);
				}

				if (v.Count > 0) {
					_playerWeaponView.setBulletHolder (_wh.getHolderBasedOnGun (w.gunType));
				} else {
					Debug.Log ("No bullet holder instance");
						_playerWeaponView.setBulletHolder (new GameObject ());
				}
				_playerControlView.setWeaponHolder (_wr.weaponAssetsDict [_wr.currentWeapon]);

	}

		public GameObject GetPlayer ()
		{
				return _playerControlView.GetPlayer ();
		}

		public float GetPlayerDistanceTravelled ()
		{
				return _playerControlView.GetPlayerDistanceTravelled ();
		}

		public int getBullet ()
		{
				return 0;
		}

		#region Weapon Updates
		/// <summary>
		/// Each list position i is cast directly to WeaponSlotType, so positions and slot values
		/// must line up. SelectWeapon runs after the per-slot generation and rebuilds the pool for
		/// the chosen weapon only; afterwards the bullets of slot currentWeaponIndex are set as
		/// current and pre-created.
		/// </summary>
		public void setWeaponsEquipped (List<PlayerWeaponDC> ewList, int currentWeaponIndex, int amount)
		{

				_equippedWeapons = ewList;
				updateBulletAssets (ewList, amount);
				SelectWeapon (ewList [currentWeaponIndex]);
				List<BulletVC> v = _bulletRep.getListBasedOnSlot ((WeaponSlotType)currentWeaponIndex);
				_playerWeaponView.setCurrentBullet (v);
				_wr.enableWeapon (ewList [currentWeaponIndex].gunType);

				_playerControlView.changeWeapon ();

				for (int i = 0; i < v.Count; i++) {
						_playerWeaponView.preCreateProjectileVC (v [i]);
				}
		}

		private void updateSingleBulletAssets(PlayerWeaponDC w, int amount){
			_bulletRep.destroyAllBullets ();
			_bulletRep.generateBullets (w.gunType, WeaponSlotType.Slot1, amount);
			_bulletRep.disableBullets (_bulletRep.getListBasedOnSlot (WeaponSlotType.Slot1));

			List<BulletVC> v = _bulletRep.getListBasedOnSlot (WeaponSlotType.Slot1);

			for (int i = 0; i < v.Count; i++) {
				_playerWeaponView.preCreateProjectileVC (v [i]);
			}
		}

		public void updateBulletAssets(List<PlayerWeaponDC> w, int amount){
			_bulletRep.destroyAllBullets ();
			int len = w.Count;

			if(len > 0){
				for(int i =0; i < len; i++){
					_bulletRep.generateBullets (w[i].gunType, (WeaponSlotType)i, amount);
					_bulletRep.disableBullets (_bulletRep.getListBasedOnSlot ((WeaponSlotType)i));
				}
			}
		}

		public List<PlayerWeaponDC> getWeaponsEquipped ()
		{
				return _equippedWeapons;
		}
		#endregion

		public void setBulletObj (List<PlayerWeaponDC> w)
		{
		}

		#region Weapon Hit Effects
		/// <summary>
		/// Drops RunSpeed 10 below the base run speed, for example from 30 to 20, and it stays
		/// there until another speed setter runs.
		/// </summary>
		public void setHit (WeaponSizeType size){
				_playerControlView.RunSpeed = _playerInfo.runSpeed - 10f;
				_playerControlView.setHit(size);
		}

		public void setInvincibility (WeaponSizeType size){
				_playerControlView.setHitEffect (size);
		}

		public void setQTEAnimation(){
			_playerControlView.setQTEAnimation();
		}

		#endregion

		#region GetterSetters
		/// <summary>
		/// Matches by id and returns the first matching position, or -1 if none matches; a log line
		/// is written for each entry checked before the match.
		/// </summary>
		public int returnIndexOfWeapon (PlayerWeaponDC weapon)
		{
				int len = _equippedWeapons.Count;
				for (int i = 0; i < len; i++) {
						if (weapon.id == _equippedWeapons [i].id) {
								return i;
						}
						Debug.Log ("Weapon is not equipped");
				}
				return -1;
		}
		#endregion

		#region Player States
		public void setDeath (DeathType deathType)
		{
				_playerWeaponView.canFire = false;
				_playerControlView.setDeathAnimation (deathType);
				_playerControlView.changeWeapon ();

		}

		/// <summary>
		/// Re-enables firing and snaps the player back to x 0 with no rotation, keeping its height
		/// and forward position.
		/// </summary>
		public void setAlive ()
		{
				_playerWeaponView.canFire = true;
				_playerControlView.setAlive (true);
				Vector3 pPos = GetPlayer ().transform.position;
				pPos.x = 0;
				GetPlayer ().transform.position = pPos;
				GetPlayer ().transform.rotation = Quaternion.identity;
		}

		public void pausePlayerAnim(){
			_playerControlView.stopAnimation ();
		}

		public void resumePlayerAnim(){
			_playerControlView.resumeAnimation ();
		}
		#endregion

		#region Restrictions
		public void setFiring(bool val){
			_playerWeaponView.canFire = val;
		}

		public bool canShoot(){
			return _playerWeaponView.CanShoot;
		}

		public void pColliderEnable(bool enable){
			_playerControlView.pColliderEnable (enable);
		}

		public void obstacleColliderEnable(bool enable){
			_playerControlView.obstacleColliderEnable (enable);
		}

		public void ammoHitColliderEnable(bool enable){
			_playerControlView.ammoHitColliderEnable (enable);
		}

		public void qteObstacleColliderEnable(bool enable){
			_playerControlView.qteObstacleColliderEnable (enable);
		}

		public void enableAxisMovement(bool enable){
			_playerControlView.enableAxisMovement (enable);
		}
		#endregion
		#endregion
		#endregion
}
