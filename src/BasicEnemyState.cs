using UnityEngine;

public class BasicEnemyState : IState
{
    private EnemyStateManager _enemyStateManager;
    private EnemyView _enemyView;
    private bool _isTransparent;
    ///<summary>
	/// Initializes a new instance of the <see cref="BasicEnemyState"/> class.
	/// </summary>
	/// <param name="stateManager">State manager.</param>
	/// <param name="enemyView">Enemy view.</param>
	public BasicEnemyState(EnemyStateManager stateManager, EnemyView enemyView)
		: this(stateManager, enemyView, true)
	{
	}

	private bool _stateEnabled = true;


	/// <summary>
	/// Initializes a new instance of the <see cref="BasicEnemyState"/> class. Used when
	/// this state can be transparent or not.
	/// </summary>
	/// <param name="stateManager">State manager.</param>
	/// <param name="transparent">If set to <c>true</c> transparent.</param>
	public BasicEnemyState(EnemyStateManager stateManager, EnemyView enemyView, bool transparent)
	{
		this._enemyStateManager = stateManager;
		this._enemyView = enemyView;
		_isTransparent = transparent;
	}

	/// <summary>
	/// Gets the state manager.
	/// </summary>
	/// <value>The state manager.</value>
	protected EnemyStateManager enemyStateManager
	{
		get
		{
			return _enemyStateManager;
		}
	}

	/// <summary>
	/// Gets the enemy view.
	/// </summary>
	/// <value>The enemy view.</value>
	protected EnemyView enemyView
	{
		get
		{
			return _enemyView;
		}
	}

	/// <summary>
	/// Gets the enemy object.
	/// </summary>
	/// <value>The enemy object.</value>
	protected GameObject enemyObject
	{
		get
		{
			return _enemyView.GetEnemy();
		}
	}

	/// <summary>
	/// Gets the enemy transform.
	/// </summary>
	/// <value>The enemy transform.</value>
	protected Transform enemyTransform
	{
		get
		{
			return _enemyView.GetEnemy().transform;
		}
	}

	/// <summary>
	/// Gets the enemy animation.
	/// </summary>
	/// <value>The enemy animation.</value>
	protected Animation enemyAnimation
	{
		get
		{
			return _enemyView.GetAnimation();
		}
	}

	/// <summary>
	/// Gets or sets a value indicating whether this <see cref="BasicEnemyState"/> is transparent.
	/// </summary>
	/// <value><c>true</c> if transparent; otherwise, <c>false</c>.</value>
	public bool isTransparent
	{
		get
		{
			return _isTransparent;
		}
		set
		{
			_isTransparent = value;
		}
	}

	/// <summary>
	/// Gets or sets a value indicating whether this <see cref="BasicEnemyState"/> is enabled.
	/// </summary>
	/// <value><c>true</c> if enabled; otherwise, <c>false</c>.</value>
	public bool stateEnabled
	{
		get
		{
			return _stateEnabled;
		}
		set
		{
			_stateEnabled = value;
		}
	}
	/// <summary>
	/// Raises the start event.
	/// </summary>
	public virtual void OnStart()
	{
	}
	
	/// <summary>
	/// Raises the update event.
	/// </summary>
	public virtual void OnUpdate()
	{
	}
	
	/// <summary>
	/// Raises the pause event.
	/// </summary>
	public virtual void OnPause()
	{
	}
	
	/// <summary>
	/// Raises the resume event.
	/// </summary>
	public virtual void OnResume()
	{
	}
	
	/// <summary>
	/// Raises the resume event. Use this if data is passed
	/// </summary>
	/// <param name="data">Data.</param>
	public virtual void OnResume(object data)
	{
	}
	
	/// <summary>
	/// Raises the end event.
	/// </summary>
	public virtual void OnEnd()
	{
	}

	/// <summary>
	/// Play the specified animation if it is available on animation section.
	/// </summary>
	protected void PlayAnimation(EnemyAnimationType animType){
		switch (animType) 
		{
			case EnemyAnimationType.IDLE:
			this.enemyAnimation.CrossFade("Idle");
			break;
			case EnemyAnimationType.HIT:
			this.enemyAnimation.CrossFade("Hit",0.2f);
			break;
			case EnemyAnimationType.RUNNING:
			this.enemyAnimation.CrossFade("Run",0.2f);
			break;
		}
	}

}
