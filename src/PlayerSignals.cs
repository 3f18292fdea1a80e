/*
 * Holds the player-related events as static Signal fields, so any code can add a handler or
 * dispatch without a reference to a player object. Each field is one shared instance that lasts
 * for the program's lifetime. Plain Signal fields carry no payload, and the generic fields pass
 * one to three typed values to every handler.
 */
using UnityEngine;

public class PlayerSignals {
    public static Signal jumpSignal = new Signal();
    public static Signal firePress = new Signal();
    public static Signal<ItemType> weaponItem = new Signal<ItemType>();
    public static Signal<PlayerMove> playerMoveSignal = new Signal<PlayerMove>();
    public static Signal<float> playerAccelerometerSignal = new Signal<float>();
    public static Signal<ObstacleType> obstacleSignal = new Signal<ObstacleType>();
    public static Signal<int> qteObstacleSignal = new Signal<int>();
    public static Signal<float> totalDistanceTraveled = new Signal<float>();

    public static Signal<PlayerWeaponDC> playerWeaponDCSignal = new Signal<PlayerWeaponDC>();
    public static Signal<float> stunDuration = new Signal<float>();

    public static Signal<bool> buttonDownSignal = new Signal<bool>();
    public static Signal<ObstacleType> hitSignal = new Signal<ObstacleType>();
    public static Signal hitDestructible = new Signal();
    public static Signal<GameObject> hitAmmo = new Signal<GameObject>();
    public static Signal<int> bulletNumSignal = new Signal<int>();
    public static Signal<PlayerWeaponDC> onPlaySound = new Signal<PlayerWeaponDC>();
    public static Signal<HitEffectType> onFireSignal = new Signal<HitEffectType>();
    public static Signal<bool> fireSignal = new Signal<bool>();
    /// <summary>
    /// Dispatched by HeatBuildUp with heatStatus / effRate, which is 0 when cool and reaches 1 or
    /// more when the weapon overheats.
    /// </summary>
    public static Signal<float> WeaponHeatSignal = new Signal<float>();
    /// <summary>
    /// HeatBuildUp dispatches this when an overheated weapon has fully cooled and can fire again,
    /// not at the moment it overheats.
    /// </summary>
    public static Signal WeaponOverHeatSignal = new Signal();
    public static Signal powerupSignal = new Signal();
    public static Signal<PowerupType> powerupAnimationEndSignal = new Signal<PowerupType>();
    
    public static Signal bloodDropSignal = new Signal();
    /// <summary>
    /// Handlers receive the hit data, a world position and a transform, in that order.
    /// </summary>
    public static Signal<HitData, Vector3, Transform> hitEffectSignal = new Signal<HitData, Vector3, Transform>();
    public static Signal<Vector3, Transform> missEffectSignal = new Signal<Vector3, Transform>();
    public static Signal enemyDeathSignal = new Signal();
    public static Signal<CameraAnimType> cameraDeathAnimationSignal = new Signal<CameraAnimType>(); 

    public static Signal gameOverTimeElapsed = new Signal();
    public static Signal<int> slotMachineSignal = new Signal<int>();

    /// <summary>
    /// Carries the DeathType, the same kind of value PlayerAnimationController.death uses to choose
    /// between the stumbled and stopped clips.
    /// </summary>
    public static Signal<DeathType> playerDeathDoneSignal = new Signal<DeathType>();
    public static Signal<QTEStatusType> qteDoneSignal = new Signal<QTEStatusType>();
    public static Signal<int> weaponShopDragFinished = new Signal<int>();
    public static Signal initialGameCountDownTimerEnd = new Signal();
    public static Signal IntroSlideShowFinished = new Signal();
}
