/*
 * Restricts button input to one UI layer. For each registered CommonView, buttons of the view
 * whose GUIObject name equals layer_active are enabled and have their cached click handlers
 * re-added. Buttons of every other view are disabled and their handlers removed. instance is a
 * static reference set in both Awake and Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class InputLayerManager : MonoBehaviour
{
	public static InputLayerManager instance = null;
	public Dictionary<string, CommonView> prefabEventListeners = new Dictionary<string, CommonView>();

	public void SetLayerActive(string layer_active)
	{
		Debug.Log(layer_active+prefabEventListeners.Count);
		foreach (KeyValuePair<string, CommonView> viewItem in prefabEventListeners)
        {
            var commonView = viewItem.Value;

            if (commonView == null) continue;

            // Names and handlers are copied into parallel lists first, so the add and remove calls
            // below run outside the dictionary enumeration.
            var buttonNames = new List<string>();
            var casheUIEvents = new List<UIEventListener.VoidDelegate>();

            foreach (KeyValuePair<string, UIEventListener.VoidDelegate> KeyHandler in commonView.tableButtonClickHandlers)
            {
                buttonNames.Add(KeyHandler.Key);
                casheUIEvents.Add(KeyHandler.Value);
            }

            for (int i = 0; i < buttonNames.Count; i++)
            {
                if (commonView == null || commonView.GUIObject == null) continue;

                bool isActiveLayer = layer_active == commonView.GUIObject.name;

                commonView.GetButton(buttonNames[i]).GetComponent<UIButton>().enabled = isActiveLayer;
				if(isActiveLayer){
					commonView.AddButtonClickHandler(buttonNames[i], casheUIEvents[i]);
				} else {
					commonView.RemoveButtonClickHandler(buttonNames[i], casheUIEvents[i]);
				}
            }
        }
	}

	// Use this for initialization
	void Start () 
	{
        instance = this;
	}

	void Awake()
	{
		instance = this;
	}
}
