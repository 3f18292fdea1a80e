/*
 * Changes the level behind a camera-background panel. The panel fades to opaque over FADE_IN_TIME.
 * The world and obstacle generators then switch to the next level, along with the fog colour and
 * background music. Once the world generator reports the level finished, the panel fades back out
 * and the state pops itself off the stack. Both fades share _time, which is reset at each phase
 * change, and OnUpdate steps the world generator every frame throughout.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelTransitionState : BasicGameState
{
    private const float SPEED_TIMER = 0.05f;
    private const float FADE_IN_TIME = 0.5f;
    private const float FADE_OUT_TIME = 0.5f;

    /// <summary>
    /// This is static, so no instance is needed to read it. It is set in the constructor and
    /// cleared just before PopState.
    /// </summary>
    public static bool changeLevel = false;

    WorldGenerator m_worldGenerator;
    ObstacleGenerator m_obstacleGenerator;
    PlayerController m_playerController;
    GUIController m_guiController;

    UIPanelAlpha _alphaPanel;

    GameObject _cameraScreen;

    float _time = 0f;
    bool _changeLevel = false;
    bool _finishChangeLevel = false;
    bool _isFadeIn = false;
    bool _isFadeOut = false;
    int _levelIndex;

    List<Color> _fogColor = new List<Color>();
    List<AudioBGMType> _typeBGM = new List<AudioBGMType>();

    public LevelTransitionState(GameStateManager stateManager, PlayerDataController dataController)
        : base(stateManager, dataController)
    {
        changeLevel = true;
    }
    public override void OnStart()
    {
        Debug.Log("Level Transition Set");
        this.Initialize();
    }

    // Update is called once per frame
    public override void OnUpdate()
    {
        _time += Time.deltaTime;


        if (_isFadeIn)
            FadeInScreen(_time);

        // The fade-out can begin only when more than one second has passed since _time was last
        // reset. Entering it resets _time, so FadeOutScreen starts from full alpha.
        if (m_worldGenerator._worldPosition._levelFinished && _time > 1)
        {
            _finishChangeLevel = true;
            _isFadeOut = true;
            _time = 0;
        }

        m_worldGenerator.UpdateState();

        this.ChangeLevel();

        if (_finishChangeLevel && _isFadeOut)
            FadeOutScreen(_time);
    }

    public override void OnEnd()
    {
        m_worldGenerator._worldPosition._levelFinished = false;
    }

    private void Initialize()
    {
        m_worldGenerator = this.GetSingleComponent<WorldGenerator>();
        m_obstacleGenerator = this.GetSingleComponent<ObstacleGenerator>();
        m_playerController = this.GetSingleComponent<PlayerController>();
        m_guiController = this.GetSingleComponent<GUIController>();
        //default start the fade in
        _changeLevel = false;
        _finishChangeLevel = false;
        _isFadeIn = true;
        _isFadeOut = false;
        // GetNextLevel writes the chosen index back to the world generator, so each transition
        // moves it forward.
        _levelIndex = GetNextLevel();
        AddFogColor();
        _cameraScreen = m_guiController.GetCameraBG();
        _cameraScreen.transform.FindChild("BG").GetComponent<UISprite>().spriteName =
                    "filter02 2x3";
        // The scale doubled here is halved in FadeOutScreen, when the sprite is switched back.
        _cameraScreen.transform.FindChild("BG").transform.localScale *= 2;
        _alphaPanel = _cameraScreen.GetComponent<UIPanelAlpha>();
        _alphaPanel.alpha = 0;
    }

    private void AddFogColor()
    {
        // _fogColor and _typeBGM are read by level index and hold five entries each, so valid
        // indexes are 0 to 4.
        _fogColor.Add(new Color(255 / 255.0f, 255 / 255.0f, 255 / 255.0f, 255 / 255.0f));
        _fogColor.Add(new Color(255 / 255.0f, 250 / 255.0f, 213 / 255.0f, 255 / 255.0f));
        _fogColor.Add(new Color(255 / 255.0f, 255 / 255.0f, 255 / 255.0f, 255 / 255.0f));

        _fogColor.Add(new Color(0 / 255.0f, 0 / 255.0f, 0 / 255.0f, 255 / 255.0f));
        _fogColor.Add(new Color(255 / 255.0f, 255 / 255.0f, 255 / 255.0f, 255 / 255.0f));

        _typeBGM.Add(AudioBGMType.Forest);
        _typeBGM.Add(AudioBGMType.Desert);
        _typeBGM.Add(AudioBGMType.Village);
        _typeBGM.Add(AudioBGMType.City);
        _typeBGM.Add(AudioBGMType.GrassLand);
    }

    private void FadeInScreen(float timer)
    {
        if (_isFadeIn)
        {
            // Example: at _time 0.25 the alpha is 0.5. At 0.5 or later the clamp gives exactly 1,
            // which ends the fade-in and triggers the level change.
            float lerpValue = timer / FADE_IN_TIME;

            lerpValue = lerpValue > 1 ? 1 : lerpValue;

            _alphaPanel.alpha = Mathf.Lerp(0f, 1f, lerpValue);
            
            if (_alphaPanel.alpha == 1)
            {
                _alphaPanel.alpha = 1f;
                _changeLevel = true;
                _isFadeIn = false;
                _time = 0;
            }
        }
    }

    private void FadeOutScreen(float timer)
    {
        if (_isFadeOut)
        {
            float lerpValue = timer / FADE_OUT_TIME;
            lerpValue = lerpValue > 1 ? 1 : lerpValue;

            _alphaPanel.alpha = Mathf.Lerp(1f, 0f, lerpValue);

            // Lerp from 1 to 0 gives 1 minus timer/0.5, which reaches 0.1 once _time is 0.45
            // seconds.
            if (_alphaPanel.alpha <= 0.1f)
            {
                _alphaPanel.alpha = 0f;
                _cameraScreen.transform.FindChild("BG").GetComponent<UISprite>().spriteName =
                    "filter01";
                _cameraScreen.transform.FindChild("BG").transform.localScale *= 0.5f;
                _isFadeOut = false;
                changeLevel = false;
                // The state takes itself off the stack here once the screen is clear.
                mStateManager.PopState();
            }
            
        }
    }

    private void ChangeLevel()
    {
        if (_changeLevel)
        {
            m_worldGenerator.ChangeLevel(_levelIndex);
            m_obstacleGenerator.ChangeLevel(_levelIndex);
            ChangeFogColor(_levelIndex);
            ChangeBGM(_levelIndex);
            _changeLevel = false;
            // fade out again and destroy transition state
            _time = 0;
            Debug.Log("LEVEL ALREADT CHANGED");
        }
    }

    private int GetNextLevel()
    {
        int maxLevel = m_worldGenerator._levelDataProxy.GetLevels().Count;

        int nextLevel = m_worldGenerator.nextLevel;

        // Example with five levels: nextLevel 3 becomes 4, and nextLevel 4 gets a random index
        // from 0 to 3, since Unity's integer Random.Range leaves out its upper bound.
        if (nextLevel < maxLevel - 1)
        {
            nextLevel++;
        }
        else
        {
            int tempLevel = Random.Range(0, maxLevel - 1);
            nextLevel = tempLevel;
        }

        m_worldGenerator.nextLevel = nextLevel;

        return nextLevel;
    }

    private void ChangeBGM(int level)
    {
        m_worldGenerator.bgmType = _typeBGM[level];
    }
    

    

    void ChangeFogColor(int level)
    {
        RenderSettings.fogColor = _fogColor[level];
        Camera.mainCamera.backgroundColor = _fogColor[level];
    }
}
