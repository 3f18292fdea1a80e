/*
 * Prepares environment hit effects once and spawns them at a hit point on request. Initialize
 * returns early on repeat calls. Setup registers two hit prefabs and two textures with a
 * HitFactory, then builds its images. setEnvironmentHitEffect gets effects from the factory and
 * passes them, with the hit position and target, to a HitEffectQueueTrigger. UpdateState is empty.
 */
using UnityEngine;

public class ObstacleController : BasicController 
{
    private HitFactory _hitFactory;
    private HitEffectQueueTrigger _heqt;
    
    public override void Initialize()
    {
        // Returning before base.Initialize keeps a second call from rebuilding the factory and
        // trigger.
        if (isInitialized) return;
        base.Initialize();
        
        setHitEffects();
        
        
    }
    
    private void setHitEffects()
    {
        _heqt = new HitEffectQueueTrigger();
        _hitFactory = new HitFactory();
        
        _hitFactory = new HitFactory();
        // Hit Prefab
        _hitFactory.addEnvHitPrefab("Prefabs/Hit/EnvHit1");
        _hitFactory.addEnvHitPrefab("Prefabs/Hit/EnvHit2");
        
        // Environment textures
        _hitFactory.addEnvTextures("Prefabs/Hit/Textures/blood_hit_texture", true);
        _hitFactory.addEnvTextures("Prefabs/Hit/Textures/Environment/smoke", true);

        _hitFactory.createEnvHitImages(2, 2);
    }
    
    public override void UpdateState()
    {

    }
    
    public void setEnvironmentHitEffect(Vector3 hitPos, Transform target)
    {
        System.Collections.Generic.List<GameObject> _toSpawn = _hitFactory.retrieveEnvironmentHitEffects();
        _heqt.triggerEffectsByList(_toSpawn, 0.25f, 0.25f, hitPos, target, true, 0); //env
    }
}
