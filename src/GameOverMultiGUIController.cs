/*
 * Multiplayer results screen. It builds a GameOverMultiGUIVIew, fills the hits, time, bonus and
 * total labels, and animates them in. SetSceneAnimation stores the caller's callback, hides panel
 * two and fades panel one, and the end of that fade calls ShowValuePanels. ShowValuePanels
 * staggers the panels and labels in. PlayHighSound returns control to the caller once the last
 * label lands.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameOverMultiGUIController : BasicController
{
    private GameOverMultiGUIVIew _gameOverMultiGUIView;

    private List<GameObject> _cachedAllViewGO;
    private List<GameObject> _panelList;
    private List<UILabel> _labelList;

    private object _classPtr;
    private string _callbackFunction;

    public override void Initialize()
    {
        // Returning early keeps repeat calls from building another view.
        if (isInitialized)
        {
            return;
        }

        base.Initialize();
        InitGameOverGUI();
    }

    private void InitGameOverGUI()
    {
        _gameOverMultiGUIView = new GameOverMultiGUIVIew();
        _gameOverMultiGUIView.CreateGUI();

        _cachedAllViewGO = _gameOverMultiGUIView.GetUIList();
        _panelList = _gameOverMultiGUIView.GetAllPanels();
        _labelList = _gameOverMultiGUIView.GetAllLabels();
    }

    public void SetValues(GameOverType type, int hits, int remainingTime, int bonusBlood, int totalScore)
    {
        _gameOverMultiGUIView.getHitsValue().text = hits.ToString();
        _gameOverMultiGUIView.getTimeRemainingValue().text = remainingTime.ToString();
        _gameOverMultiGUIView.getBonusBloodpointsValue().text = bonusBlood.ToString();
        _gameOverMultiGUIView.getTotalScoreValue().text = totalScore.ToString();
    }

    public void SetSceneAnimation(FadeType type, float time, object classPtr, string callbackFunction)
    {
        _classPtr = classPtr;
        _callbackFunction = callbackFunction;

        _gameOverMultiGUIView.GetPanelGO2().SetActive(false);
        // Only panel one's fade carries a callback here, and that callback is what starts the
        // value sequence.
        FadeAnimation.setAnimation(_gameOverMultiGUIView.GetPanelGO1(), type, time, Color.clear, this, "ShowValuePanels", null, true);
    }

    public void SetFadeAnimation(FadeType type, float time)
    {
        FadeAnimation.setAnimation(true, _gameOverMultiGUIView.GetPanelGO1(), type, time, Color.clear, null, null, null, true, 0);

        for (int i = 0; i < _panelList.Count; i++)
        {
            FadeAnimation.setAnimation(true, _panelList[i], type, time, Color.clear, null, null, null, true, 0);
        }

        for (int i = 0; i < _labelList.Count; i++)
        {
            FadeAnimation.setAnimation(true, _labelList[i].gameObject, type, time, Color.clear, null, null, null, true, 0);
        }
    }

    public void ShowValuePanels()
    {
        _gameOverMultiGUIView.GetPanelGO2().SetActive(true);

        float timeOffset = 0.2f;

        // Worked example with 4 panels: panels appear at 0, 0.2, 0.4 and 0.6 seconds. Labels start
        // at 0.8 + 0.5*i seconds and animate over 0.8 seconds, so label animations overlap.
        int num_objects = _panelList.Count;

        for (int i = 0; i < num_objects; i++)
        {
            FadeAnimation.setAnimation(true, _panelList[i], FadeType.FadeIn, 0f, Color.clear, this, "PlayLowSound", null, true, timeOffset * i);
        }

        // All labels scale from twice the first label's scale down to it, so _labelList must hold
        // at least one label.
        Vector3 _StartScale = _labelList[0].gameObject.transform.localScale;

        for (int i = 0; i < _labelList.Count; i++)
        {
            object[] p = new object[1];
            p[0] = i;
            FadeAnimation.setAnimation(true, _labelList[i].gameObject, FadeType.FadeIn, 0.8f, Color.clear, null, null, null, true, timeOffset * num_objects + i * 0.5f);
            ScaleAnimation.setAnimation(_labelList[i].gameObject, (Vector2)(_StartScale * 2f), _StartScale, 0.8f, timeOffset * num_objects + i * 0.5f, 0f, true, this, "PlayHighSound", p, true, false);
        }
    }

    public void PlayHighSound(int index)
    {
        // The cash register is scheduled at index 1. The last index fires the stored callback in
        // place of the high hit. With exactly two labels, index 1 gets both the cash register and
        // the callback.
        int num_object = _labelList.Count - 1;

        if (index == 1)
        {
            static_coroutine.getInstance.DoReflection(this, "PlayCashRegister", null, 0.15f);
        }

        if (index == num_object)
        {
            static_coroutine.getInstance.DoReflection(_classPtr, _callbackFunction, null, 0f);
        }
        else
        {
            static_audiomanager.getInstance.play_sfx(AudioReference.getInstance.getSFXClip(SFXType.SFX_High_Hit), false);
        }
    }

    public void PlayLowSound()
    {
        static_audiomanager.getInstance.play_sfx(AudioReference.getInstance.getSFXClip(SFXType.SFX_Low_Hit), false);
    }

    public void PlayCashRegister()
    {
        static_audiomanager.getInstance.play_sfx(AudioReference.getInstance.getSFXClip(SFXType.SFX_Cash_Register), false);
    }

    public GameObject GetBackgroundGO()
    {
        return _gameOverMultiGUIView.getBackgroundGO();
    }
}
