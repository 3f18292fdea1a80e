/*
 * Builds one background from a prefab, gives its layers the current level's materials, and on
 * every update keeps it centered on the player while spinning each layer about the y axis.
 * Initialize must run LoadResources before InitializePos, because InitializePos ends with
 * LevelChange, which applies the loaded materials. The horizon is hidden for Desert, and the moon
 * is shown only for Cemetery.
 */
using UnityEngine;

public class TerrainBackground : MonoBehaviour
{
    private const string BACKGROUND_PREFAB = "Prefabs/Floor/Backgrounds/Background";

    private GameObject _backgroundPrefab;
    private GameObject _background;
    private GameObject _fog, _horizon, _terrain, _sky, _moon;
    private GameObject _player;

    private LevelProxyDO _levelProxyDO;
    private LevelType _level;
    private BackgroundObject _bgObject;
    private PlayerController _pController;

    private Vector3 _centerPos;

    private int maxBGNum;
    private Material _fogMaterial, _horizonMaterial, _terrainMaterial, _skyMaterial, _moonMaterial;

    /// <summary>
    /// These are rotation rates in degrees per second around y. Fog turns at 5, completing a turn
    /// every 72 seconds. OnUpdate negates the horizon and fog rates so those layers turn the
    /// opposite way.
    /// </summary>
    private float _fogSpeed = 5f;
    private float _groundSpeed = 0.2f;
    private float _skySpeed = 1.5f;
    private float _horizonSpeed = 0.8f;
    private float _moonSpeed = 0.2f;

    public void Initialize(LevelProxyDO levelProxyDO, LevelType level, GameObject player) {
        _levelProxyDO = levelProxyDO;
        _level = level;
        _player = player;

        LoadResources();
        InitializePos();
    }
    private void LoadResources() {
        maxBGNum = _levelProxyDO.GetLevelBackground().Count;
        _backgroundPrefab = Resources.Load(BACKGROUND_PREFAB) as GameObject;
        _background = Instantiate(_backgroundPrefab) as GameObject;
        // Levels are numbered from 1, so the level value minus one picks the background entry.
        _bgObject = _levelProxyDO.GetLevelBackground()[(int)_level - 1];

        if (_level == LevelType.Cemetery) {
            _moonMaterial = Resources.Load(_bgObject.moonPath) as Material;
        }
        _fogMaterial = Resources.Load(_bgObject.fogPath) as Material;
        _horizonMaterial = Resources.Load(_bgObject.horizonPath) as Material;
        _terrainMaterial = Resources.Load(_bgObject.terrainPath) as Material;
        _skyMaterial = Resources.Load(_bgObject.skyPath) as Material;
    }
    private void InitializePos() {
        _background.transform.position = _player.transform.position;
        _terrain = _background.transform.FindChild("_ground").gameObject;
        _horizon = _background.transform.FindChild("_horizon").gameObject;
        _sky = _background.transform.FindChild("_sky").gameObject;
        _fog = _background.transform.FindChild("_fog").gameObject;
        // All five named children must exist in the prefab, the moon included. Each lookup is
        // dereferenced even on levels that hide that layer.
        _moon = _background.transform.FindChild("_moon").gameObject;
        _pController = _player.GetComponent<PlayerController>();

        if (_level == LevelType.Desert)  _horizon.SetActive(false);
        else _horizon.SetActive(true);

        if (_level == LevelType.Cemetery)
            _moon.SetActive(true);
        else
            _moon.SetActive(false);

        LevelChange();
    }
    private void LevelChange() {
        if (_level == LevelType.Cemetery) {
             _moon.transform.renderer.sharedMaterial = _moonMaterial;
        }
        _terrain.transform.renderer.sharedMaterial = _terrainMaterial;
        if (_level != LevelType.Desert) {
            _horizon.transform.renderer.sharedMaterial = _horizonMaterial; 
        }
        _sky.transform.renderer.sharedMaterial = _skyMaterial;
        _fog.transform.renderer.sharedMaterial = _fogMaterial;
    }

    public void OnUpdate() {
        // Does nothing until LoadResources has instantiated the background. The horizon and moon
        // rotate only on the levels where they are shown.
        if (_background != null) {
            _background.transform.position = _player.transform.position;
            _terrain.transform.Rotate(0, Time.deltaTime * _groundSpeed, 0);
            if (_level != LevelType.Desert) 
                _horizon.transform.Rotate(0, Time.deltaTime * -_horizonSpeed, 0);

            _sky.transform.Rotate(0, Time.deltaTime * _skySpeed, 0);
            _fog.transform.Rotate(0, Time.deltaTime * -_fogSpeed, 0);

            if (_level == LevelType.Cemetery)
                _moon.transform.Rotate(0, Time.deltaTime * _moonSpeed, 0);
        } 
    }
}
