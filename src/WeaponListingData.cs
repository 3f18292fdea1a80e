/*
 * Builds a fixed table of seven player weapons as PlayerWeaponDC records keyed by id. Each weapon
 * is created and filled in its own block, and the dictionary is built and filled only after all
 * seven exist. Every call makes new objects, so ammo, lock or overheat changes on one result never
 * reach the next.
 */
using UnityEngine;
using System.Collections.Generic;


public class WeaponListingData {
    public WeaponListingData()
    {
    }

    /// <summary>
    /// Only the knife and the M870 start unlocked. The other five start locked, with blood-point
    /// prices of 2500, 5000, 30000, 60000 and 90000.
    /// </summary>
    public Dictionary<string, PlayerWeaponDC> getGameWeaponDict()
    {
        PlayerWeaponDC weap_knife = new PlayerWeaponDC();
        weap_knife.id = "8gU25IB6y0t52D1";
        weap_knife.gunType = GunType.Knife;
        weap_knife.weaponType = WeaponType.Knife;
        weap_knife.damageType = DamageType.Single;
        weap_knife.weaponSizeType = WeaponSizeType.SmallWeapon;

        weap_knife.accuracy = 0.85f;

        // Knife ammo is one per round, with ammoMax 10 and a very large ammoLeft of 1000000; each
        // gun instead starts ammoLeft at one full round.
        weap_knife.ammoMaxRound = 1;
        weap_knife.ammoMax = 10;
        weap_knife.ammoLeft = 1000000;
        weap_knife.initialAmmo = 10;

        weap_knife.damage = 4;

        weap_knife.isLocked = false;
        weap_knife.isOverHeat = false;

        weap_knife.rateOfFire = 1f;
        weap_knife.effRate = 0;

        weap_knife.speed = 1900;

        weap_knife.stunTime = 0.1f;

        weap_knife.fullAmmoPrice = 0;
        weap_knife.bloodPointsPrice = 0;
        weap_knife.moneyPrice = 0;

        weap_knife.canOverHeat = false;


        PlayerWeaponDC weap_m870 = new PlayerWeaponDC();
        weap_m870.id = "8LD63vU7w8Q90t3";
        weap_m870.gunType = GunType.Shotgun;
        weap_m870.weaponType = WeaponType.Shotgun;
        weap_m870.weaponSizeType = WeaponSizeType.MediumGuns;
        weap_m870.damageType = DamageType.AOE;

        weap_m870.accuracy = 0.75f;

        weap_m870.ammoMaxRound = 8;
        // Derived from the round size: 8 * 2 = 16, with ammoLeft starting at one round of 8.
        weap_m870.ammoMax = weap_m870.ammoMaxRound * 2;
        weap_m870.ammoLeft = weap_m870.ammoMaxRound;
        weap_m870.initialAmmo = 8;

        // Damage 1 with DamageType.AOE, while the single-target weapons use 4 or 5.
        weap_m870.damage = 1;

        weap_m870.isLocked = false;
        weap_m870.isOverHeat = false;

        weap_m870.rateOfFire = 1f;
        weap_m870.effRate = 0f;

        weap_m870.speed = 1900;

        weap_m870.stunTime = 0.1f;

        weap_m870.fullAmmoPrice = 0;
        weap_m870.bloodPointsPrice = 0;
        weap_m870.moneyPrice = 0;

        weap_m870.canOverHeat = false;


        PlayerWeaponDC weap_glock17 = new PlayerWeaponDC();
        weap_glock17.id = "7bq74iL0x8P22q0";
        weap_glock17.gunType = GunType.Glock17;
        weap_glock17.weaponType = WeaponType.Handgun;
        weap_glock17.damageType = DamageType.Single;
        weap_glock17.weaponSizeType = WeaponSizeType.SmallGuns;

        weap_glock17.accuracy = 0.75f;

        weap_glock17.ammoMaxRound = 15;
        // Handguns and automatic weapons set ammoMax to 0 and start ammoLeft at one round, here
        // 15, plus an initialAmmo of 40.
        weap_glock17.ammoMax = 0;
        weap_glock17.ammoLeft = weap_glock17.ammoMaxRound;
        weap_glock17.initialAmmo = 40;

        weap_glock17.damage = 5;

        weap_glock17.isLocked = true;
        weap_glock17.isOverHeat = false;

        weap_glock17.rateOfFire = 2f;
        weap_glock17.effRate = 0;

        weap_glock17.speed = 1900;

        // Glock17 and M9 match on round size, damage and fire rate; they differ in accuracy (0.75
        // vs 0.7), stun time (1.0 vs 1.2) and prices.
        weap_glock17.stunTime = 1.0f;

        weap_glock17.fullAmmoPrice = 300;
        weap_glock17.bloodPointsPrice = 2500;
        weap_glock17.moneyPrice = 0;

        weap_glock17.canOverHeat = false;


        PlayerWeaponDC weap_m9 = new PlayerWeaponDC();
        weap_m9.id = "4Zz57QR4W4F49b4";
        weap_m9.gunType = GunType.M9;
        weap_m9.weaponType = WeaponType.Handgun;
        weap_m9.damageType = DamageType.Single;
        weap_m9.weaponSizeType = WeaponSizeType.SmallGuns;

        weap_m9.accuracy = 0.7f;

        weap_m9.ammoMaxRound = 15;
        weap_m9.ammoMax = 0;
        weap_m9.ammoLeft = weap_m9.ammoMaxRound;
        weap_m9.initialAmmo = 40;

        weap_m9.damage = 5;

        weap_m9.isLocked = true;
        weap_m9.isOverHeat = false;

        weap_m9.rateOfFire = 2f;

        weap_m9.speed = 1900;

        weap_m9.stunTime = 1.2f;

        weap_m9.fullAmmoPrice = 350;
        weap_m9.bloodPointsPrice = 5000;
        weap_m9.moneyPrice = 0;

        weap_m9.canOverHeat = false;


        PlayerWeaponDC weap_m4a1 = new PlayerWeaponDC();
        weap_m4a1.id = "5ba80BE9T6M32C1";
        weap_m4a1.gunType = GunType.M4A1;
        weap_m4a1.weaponType = WeaponType.Assult;
        weap_m4a1.damageType = DamageType.Single;
        weap_m4a1.weaponSizeType = WeaponSizeType.BigGuns;

        weap_m4a1.accuracy = 0.4f;

        weap_m4a1.ammoMaxRound = 30;
        weap_m4a1.ammoMax = 0;
        weap_m4a1.ammoLeft = weap_m4a1.ammoMaxRound;
        weap_m4a1.initialAmmo = 100;

        weap_m4a1.damage = 4;

        weap_m4a1.isLocked = true;
        weap_m4a1.isOverHeat = false;

        // First weapon with canOverHeat true. Only the M4A1, TAR21 and Stoner63 can overheat, and
        // all seven start with isOverHeat false.
        weap_m4a1.rateOfFire = 10;
        // Where effRate is set, it is non-zero only for the three overheating weapons: 10, 9.6 and
        // 9, against rateOfFire values of 10, 11 and 15.
        weap_m4a1.effRate = 10f;

        weap_m4a1.speed = 1900;

        weap_m4a1.stunTime = 0.3f;

        weap_m4a1.fullAmmoPrice = 450;
        weap_m4a1.bloodPointsPrice = 30000;
        weap_m4a1.moneyPrice = 0;

        weap_m4a1.canOverHeat = true;


        PlayerWeaponDC weap_tar21 = new PlayerWeaponDC();
        weap_tar21.id = "1vB53ly6A2Z40r9";
        weap_tar21.gunType = GunType.TAR21;
        weap_tar21.weaponType = WeaponType.Assult;
        weap_tar21.damageType = DamageType.Single;
        weap_tar21.weaponSizeType = WeaponSizeType.BigGuns;

        // Accuracy falls as fire rate rises across the automatic weapons: M4A1 0.4, TAR21 0.35,
        // Stoner63 0.32.
        weap_tar21.accuracy = 0.35f;

        weap_tar21.ammoMaxRound = 30;
        weap_tar21.ammoMax = 0;
        weap_tar21.ammoLeft = weap_tar21.ammoMaxRound;
        weap_tar21.initialAmmo = 100;

        weap_tar21.damage = 4;

        weap_tar21.isLocked = true;
        weap_tar21.isOverHeat = false;

        weap_tar21.rateOfFire = 11f;
        weap_tar21.effRate = 9.6f;

        weap_tar21.speed = 1900;

        weap_tar21.stunTime = 0.4f;

        weap_tar21.fullAmmoPrice = 500;
        weap_tar21.bloodPointsPrice = 60000;
        weap_tar21.moneyPrice = 0;

        weap_tar21.canOverHeat = true;


        PlayerWeaponDC weap_stoner63 = new PlayerWeaponDC();
        weap_stoner63.id = "4nV81sZ8I8R07C7";
        weap_stoner63.gunType = GunType.StonerLMG;
        weap_stoner63.weaponType = WeaponType.MachineGun;
        weap_stoner63.damageType = DamageType.Single;
        weap_stoner63.weaponSizeType = WeaponSizeType.BigGuns;

        weap_stoner63.accuracy = 0.32f;

        weap_stoner63.ammoMaxRound = 30;
        weap_stoner63.ammoMax = 0;
        weap_stoner63.ammoLeft = weap_stoner63.ammoMaxRound;
        weap_stoner63.initialAmmo = 100;

        weap_stoner63.damage = 4;

        weap_stoner63.isLocked = true;
        weap_stoner63.isOverHeat = false;

        weap_stoner63.rateOfFire = 15f;
        weap_stoner63.effRate = 9f;

        weap_stoner63.speed = 1900;

        weap_stoner63.stunTime = 0.7f;

        weap_stoner63.fullAmmoPrice = 500;
        weap_stoner63.bloodPointsPrice = 90000;
        // The Stoner63 is the only weapon with a non-zero moneyPrice, 0.99; all others set it to
        // 0.
        weap_stoner63.moneyPrice = 0.99f;

        weap_stoner63.canOverHeat = true;


        // Dictionary.Add throws ArgumentException on a repeated id, so a copied block that keeps
        // an old id makes the whole call fail.
        Dictionary<string, PlayerWeaponDC> lRet = new Dictionary<string, PlayerWeaponDC>();

        lRet.Add(weap_knife.id, weap_knife);
        lRet.Add(weap_m870.id, weap_m870);
        // Add order differs from build order (M9 before Glock17, TAR21 before M4A1); Dictionary
        // does not guarantee enumeration order anyway, so look weapons up by id.
        lRet.Add(weap_m9.id, weap_m9);
        lRet.Add(weap_glock17.id, weap_glock17);
        lRet.Add(weap_tar21.id, weap_tar21);
        lRet.Add(weap_m4a1.id, weap_m4a1);
        lRet.Add(weap_stoner63.id, weap_stoner63);
        // Seven entries; a new weapon needs both a block above and an Add call here.
        return lRet;
    }

}
