/*
 * Base class for game states run by a GameStateManager: it holds the manager and a
 * PlayerDataController, and gives each lifecycle hook (start, update, end, pause, resume, scene
 * load, GUI draw) an empty virtual body for subclasses to override. Both constructors reset
 * Time.timeScale to 1. When no data controller was passed in, the mDataController getter finds one
 * in the scene on first read, or adds one to a shared "GameControllers" object.
 */
using System;
using UnityEngine;

public class BasicGameState : IState
{
    public GameStateManager mStateManager { get; set; }
	
	/// <summary>
	/// Reading this property runs checkDataController first, so a null controller is filled in
	/// lazily; the setter stores the value as given.
	/// </summary>
	public PlayerDataController mDataController 
	{ 
		get
		{
			checkDataController();
			return _mDataController;
		}
		set
		{
			_mDataController = value;
		}
	}

	public bool isTransparent
	{
		get { return _isTransparent; }
		set { _isTransparent = value; }
	}

	public bool stateEnabled
	{
		get{ return _stateEnabled; }
		set{ _stateEnabled = value; }
	}

	private const string GAME_CONTROLLER_NAME = "GameControllers";
	private PlayerDataController _mDataController;

    bool _isTransparent;
    bool _stateEnabled;
	
	/// <summary>
	/// Chains to the three-argument constructor with transparent set to true.
	/// </summary>
	public BasicGameState (GameStateManager stateManager, PlayerDataController dataController)
        : this (stateManager, dataController, true)
    {
        Time.timeScale = 1.0f;
    }
	
	public BasicGameState (GameStateManager stateManager, PlayerDataController dataController, bool transparent)
	{
		mStateManager = stateManager;
		_mDataController = dataController;
        _isTransparent = transparent;
        Time.timeScale = 1.0f;
	}

	public virtual void OnStart (){}
	public virtual void OnUpdate (){}
	public virtual void OnEnd (){}
	public virtual void OnPause (){}
	public virtual void OnResume (){}	
	public virtual void OnResume (System.Object data){}
	public virtual void OnSceneLoad (){}
	
	public virtual void OnDrawGUI (){}
	
	/// <summary>
	/// Returns the first active instance of T in the scene; failing that, adds a new T to the
	/// object named by GAME_CONTROLLER_NAME, creating that object if it is absent.
	/// </summary>
	protected T GetSingleComponent<T>() where T : Component
	{
		T component = UnityEngine.Object.FindObjectOfType (typeof(T)) as T;
		if (component != null)
		{
			return component;
		}

		GameObject controller = GameObject.Find (GAME_CONTROLLER_NAME);
		if (controller == null)
			controller = new GameObject (GAME_CONTROLLER_NAME);

		return controller.AddComponent<T>();
	}

	protected GameObject getGameController()
	{
		return GameObject.Find (GAME_CONTROLLER_NAME);		
	}
	
	private void checkDataController()
	{
		if (_mDataController == null)
		{
			_mDataController = this.GetSingleComponent<PlayerDataController>();
		}
	}
}
