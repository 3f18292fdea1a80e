/*
 * Tracks heat on the current weapon each frame: while attacking, heat rises by one unit per second
 * until it reaches the weapon's effRate, and then the weapon is flagged overheated. While not
 * attacking, heat drains, five times faster once the weapon is overheated. Call setWeapon before
 * update; a weapon that cannot overheat is dropped, so update then does nothing. The heat fraction
 * heatStatus / effRate is broadcast on PlayerSignals.WeaponHeatSignal, and WeaponOverHeatSignal
 * fires when an overheated weapon has cooled back to zero.
 */
using UnityEngine;

public class HeatBuildUp {
    private PlayerWeaponDC _currentWeapon;
    /// <summary>
    /// Cooling rates in heat units per second, scaled by Time.deltaTime; 0.5 while still usable and
    /// 2.5 while overheated.
    /// </summary>
    private const float NON_OVERHEAT_RECOVERY_RATE = 0.5f;
    private const float OVERHEAT_RECOVERY_RATE = 2.5f;

    public HeatBuildUp()
    {
    }

    public void setWeapon(PlayerWeaponDC weapon)
    {
        if(weapon.canOverHeat)
        {
            _currentWeapon = weapon;
        }
        else
        {
            _currentWeapon = null;
        }
    }

    public void update(bool isAttacking)
    {
        if(_currentWeapon != null)
        {
            if(isAttacking)
            {
                heatActive();
            }
            else
            {
                heatRest();
            }
        }
    }

    public void heatActive()
    {
        if (_currentWeapon.canOverHeat && !_currentWeapon.isOverHeat)
        {
            // Heat climbs at 1 per second, so with effRate 3 the weapon overheats after about 3
            // seconds of continuous attacking, on the first frame heat is no longer below effRate.
            if (_currentWeapon.effRate > _currentWeapon.heatStatus)
            {
                _currentWeapon.heatStatus += Time.deltaTime * 1f;
            }
            else
            {
                _currentWeapon.isOverHeat = true;
            }
            PlayerSignals.WeaponHeatSignal.dispatch(_currentWeapon.heatStatus / _currentWeapon.effRate);
        }
    }

    public void heatRest()
    {
        if (_currentWeapon.canOverHeat)
        {
            if (_currentWeapon.isOverHeat)
            {
                if (_currentWeapon.heatStatus > 0)
                {
                    // Heat can drop a little below zero on the last frame; the next frame takes
                    // the else branch and snaps it back to exactly 0.
                    _currentWeapon.heatStatus -= Time.deltaTime * OVERHEAT_RECOVERY_RATE;
                }
                else
                {
                    // The overheat lock lifts only here, once heat has fully drained; at 2.5 per
                    // second an effRate of 3 takes about 1.2 seconds.
                    _currentWeapon.isOverHeat = false;
                    _currentWeapon.heatStatus = 0;

                    PlayerSignals.WeaponOverHeatSignal.dispatch();
                    PlayerSignals.WeaponHeatSignal.dispatch(_currentWeapon.heatStatus / _currentWeapon.effRate);
                }
            }
            else
            {
                if (_currentWeapon.heatStatus > 0)
                {
                    _currentWeapon.heatStatus -= Time.deltaTime * NON_OVERHEAT_RECOVERY_RATE;
                    PlayerSignals.WeaponHeatSignal.dispatch(_currentWeapon.heatStatus / _currentWeapon.effRate);
                }
            }
        }
    }
}
