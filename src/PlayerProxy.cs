/*
 * Owns the PlayerCharacterDO holding the character's speeds and ability flags. Init must run
 * before the setters, which write straight into that object, and the property lets a caller swap
 * in a different object.
 */
using UnityEngine;

public class PlayerProxy
{
		private PlayerCharacterDO _playerCharacterDO;

		public PlayerProxy ()
		{
		}

		public PlayerCharacterDO PlayerCharacterDO {
			get {
				return this._playerCharacterDO;
			}
			set { this._playerCharacterDO = value;}
		}

		public void Init(){
			InitDataObjects ();
		}

		private void InitDataObjects ()
		{
				_playerCharacterDO = new PlayerCharacterDO ();
		}

		public void setFiring(bool val){
			_playerCharacterDO.firingEnabled = val;
		}

		public void canBoost(bool val){
			_playerCharacterDO.canBoost = val;
		}

		public void canShield(bool val){
			_playerCharacterDO.canShield = val;
		}

		/// <summary>
		/// Both overloads add to runSpeed cumulatively, so repeated calls keep stacking.
		/// </summary>
		public void IncreaseSpeed ()
		{
				_playerCharacterDO.runSpeed += _playerCharacterDO.speedIncrement;
		}

		public void IncreaseSpeed (float speed)
		{
				_playerCharacterDO.runSpeed += speed;
		}
}
