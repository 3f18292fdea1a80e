/*
 * Base singleton that keeps its GameObject alive across scene loads and lazily creates one
 * StateManager, shared through the stateManager property.
 */
using UnityEngine;

public class MainApp<T> : MonoSingleton<T> where T : MonoSingleton<T>
{
  protected StateManager _stateManager;
  
  public override void Init() {
    DontDestroyOnLoad(gameObject);
  }

  public StateManager stateManager {
    get {
      if (_stateManager == null) {
        this._stateManager = new StateManager();
      }
      return _stateManager;
    }
  }

}
