/*
 * Plays the game-over camera sequence for one of two death types, chosen by camAnimType before the
 * state starts. For RedStumbled it plays the player's stumble death, its sound and a camera
 * animation, and keeps updating the player every frame. It then starts the closing camera
 * animation once both the camera and wolf timing checks pass. For WolfKilled it places the wolf
 * ahead of the player and tweens the camera and wolf toward a view of it. ShowGameOverState copies
 * the score properties onto a GameOverScreenState and swaps that screen in for this state on the
 * stack.
 */
using UnityEngine;

public class GameOverCameraAnimationState : BasicGameState {

    private EnemyController m_enemyController;		
    private AudioController m_audioController;
    private PlayerController m_playerController;		
    private GameObject p_camera;
    private CameraController p_camController;	
    /// <summary>
    /// When true, UpdateAnimation keeps updating the player controller each frame; when false, it
    /// stops the player controller.
    /// </summary>
    private bool _stopUpdate;

    public GameOverCameraAnimationState(GameStateManager stateManager, PlayerDataController dataController) : base(stateManager, dataController){
        Debug.Log("Camera Animation Started");
    }

    /// <summary>
    /// Must be set before OnStart, since InitializeState reads it to pick the animation.
    /// </summary>
    public CameraAnimType camAnimType { get; set; }
    public int timeAquired { get; set; }
    public int totalDistance { get; set; }
    public int distance { get; set; }
    public int shots { get; set; }
    public int hits { get; set; }
    public int totalScore { get; set; }
    public int totalBlood { get; set; }
    public bool newHighScore { get; set; }

    public override void OnStart(){
        InitializeState();
        AddSignals();
    }

    public override void OnPause(){

    }
    public override void OnResume(){

    }
    public override void OnUpdate(){
        UpdateAnimation();
    }
    public override void OnEnd(){
        CleanUpScene();
    }

    public void InitializeState(){
        // Restores normal time here because ShowGameOverState freezes it by setting the scale to
        // 0.
        Time.timeScale = 1.0f;
        _stopUpdate = false;
        p_camera = Camera.mainCamera.gameObject;
        // Turns off the look-at so the camera animations and tweens control the view.
        p_camera.GetComponent<SmoothLookAt>().look = false;

        p_camController = p_camera.GetComponent<CameraController>();
        m_playerController = GetSingleComponent<PlayerController>();
        m_audioController = GetSingleComponent<AudioController>();
        m_enemyController = GetSingleComponent<EnemyController>();

        PlayAnimation(camAnimType);
    }

 

    void CleanUpScene(){
        RemoveSignals();
    }
    /// <summary>
    /// Values other than the two handled ones play nothing and leave _stopUpdate false, so the
    /// player controller is stopped each frame.
    /// </summary>
    void PlayAnimation(CameraAnimType animType){

        if(animType == CameraAnimType.RedStumbled){
            _stopUpdate = true;
            m_playerController.setDeath(DeathType.DeathStumbled);
            m_audioController.playSFX(AudioSFXType.C_RedDeath);
            //play cam first
            p_camController.Initialize();
            p_camController.PlayRedAnimation(Cast.enumToStr(typeof(RedAnimType),RedAnimType.DeathStumbled), m_playerController.GetPlayer());
            _stopUpdate = true;
        }else if(animType == CameraAnimType.WolfKilled){
            _stopUpdate = false;
            LookAnimToWolf();
        }
    }
    /// <summary>
    /// Runs every frame. The end animation starts when the camera's DeathStumbled check with 0.2f
    /// and the enemy's GameOver check with 1.4f both report true.
    /// </summary>
    void UpdateAnimation(){
        if(_stopUpdate){
            m_playerController.UpdateState();         
        }else{
            m_playerController.StopState();
        }


        if(p_camController.isElapsed(Cast.enumToStr(typeof(RedAnimType),RedAnimType.DeathStumbled),0.2f) &&
            m_enemyController.isElapsed(Cast.enumToStr(typeof(WolfAnimType),WolfAnimType.GameOver),1.4f)){

            p_camController.PlayRedEndAnimation(Cast.enumToStr(typeof(RedAnimType),RedAnimType.DeathStopped),
                                                m_enemyController.GetEnemy(), 
                                                m_playerController.GetPlayer(), m_playerController);
        }

        if(p_camController.isElapsed(Cast.enumToStr(typeof(RedAnimType),RedAnimType.DeathStopped),0.2f)){
        }
    }
    /// <summary>
    /// Stops all audio and freezes time before building the screen state. Popping this state and
    /// then pushing the screen replaces it rather than stacking on top of it.
    /// </summary>
    void ShowGameOverState(){
        RemoveAudio ();
        Time.timeScale = 0.0f;
        StopGameRunningBGM ();
        GameOverScreenState gameOverScreenState = new GameOverScreenState (mStateManager, mDataController);
        gameOverScreenState.newHighScore = newHighScore;
        gameOverScreenState.distance = distance;
        gameOverScreenState.hits = hits;
        gameOverScreenState.shots = shots;
        gameOverScreenState.totalScore = totalScore;		
        gameOverScreenState.totalBlood = totalBlood;		
        mStateManager.PopState();
        mStateManager.PushState(gameOverScreenState);
    }
    /// <summary>
    /// Puts the wolf 200 ahead of the player on z and tweens it 100 further over 3 seconds with
    /// easeOutQuart. The camera moves over 1 second to the wolf's x, its y plus 30, and the
    /// player's z plus 230. For example, a player at z=50 puts the wolf at 250 moving to 350, with
    /// the camera at z=280.
    /// </summary>
    void LookAnimToWolf(){
        Transform wolf = m_enemyController.GetEnemy().transform;
        Transform red = m_playerController.GetPlayer().transform;

        wolf.position = new Vector3(red.position.x,
                                    red.position.y,
                                    red.position.z + 200);
        wolf.rotation = Quaternion.identity;
        Vector3 wolfpos = new Vector3(wolf.position.x,
                                      wolf.position.y,
                                      wolf.position.z + 100);
     
        Vector3 camPos = new Vector3(wolf.position.x,
                                     wolf.position.y + 30,
                                     red.position.z + 230);
        iTween.MoveTo(p_camera, iTween.Hash("position" ,camPos, "time", 1.0f));
        iTween.MoveTo(wolf.gameObject, iTween.Hash("position", wolfpos, "time", 3.0f,"easetype",iTween.EaseType.easeOutQuart));

        m_enemyController.enemyGameover();
    }

    void PlayAnimation(){
        Debug.Log("PlayAnimation Function");
        p_camController.PlayWolfAnimation(Cast.enumToStr(typeof(RedAnimType),RedAnimType.DeathStopped),m_playerController.GetPlayer());
    }
    void RemoveAudio(){
        Debug.Log("Audio Removed");
        m_audioController.stopBGM();
        m_audioController.stopSFX();
        m_audioController.stopEFX();
    }
    /// <summary>
    /// Stops background music only when it is disabled in account data.
    /// </summary>
    void StopGameRunningBGM(){
        if(!mDataController.getPlayerAccountData().audioBGMEnabled){
            m_audioController.stopBGM();
        }
    }


    void AddSignals(){
    }
    void RemoveSignals(){
    }

}
