/*
 * Base for the menu views. A subclass loads its prefab once through LoadGUI, registers children by
 * their path under the root into name-keyed tables of labels, sprites and plain GameObjects (the
 * button table), and then looks them up by the same path. Click and press delegates are attached
 * through NGUI's UIEventListener and also remembered per name, so AddButtonHandlers and
 * RemoveButtonHandlers can detach and reattach them all at once. Lookups that miss log a warning
 * and return null instead of throwing, and sprite localization hands the sprite table to the
 * localization manager.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Super class for all Views GUI. Contains functions to create GUI, button functionlities, etc.
/// </summary>
public class CommonView
{
    // List of created GUIs
    private Dictionary<string, UILabel> _tblLabels;
    /// <summary>
    /// Sprites registered by AddSprite. This is the table StartLocalizingSprites() passes on, and
    /// GetAllUIGO leaves it out.
    /// </summary>
    private Dictionary<string, UISprite> _tblLocalizationSprites;
    private Dictionary<string, GameObject> _tblButtons;
    /// <summary>
    /// Only the most recent handler per name is kept, since adding overwrites the entry while the
    /// event may still hold earlier ones.
    /// </summary>
    protected Dictionary<string, UIEventListener.VoidDelegate> _tblButtonClickHandlers;
    protected Dictionary<string, UIEventListener.BoolDelegate> _tblButtonPressHandlers;

    /// <summary>
    /// Both are filled on the first LoadGUI call and reused afterwards, so one view instance owns
    /// at most one instantiated GUI.
    /// </summary>
    private GameObject m_prefab;
    private GameObject m_gameobject;

    public CommonView()
    {
        // nothing
    }

    // create lists
    protected Dictionary<string, UILabel> tableLabels
    {
        // Each table is created on first access, so callers never see null and a view that
        // registers nothing creates no dictionary.
        get
        {
            if (this._tblLabels == null)
            {
                this._tblLabels = new Dictionary<string, UILabel>();//create dictionary
            }
            return this._tblLabels;
        }
    }

    protected Dictionary<string, UISprite> tableSprites
    {
        get
        {
            if (this._tblLocalizationSprites == null)
            {
                this._tblLocalizationSprites = new Dictionary<string, UISprite>();//create dictionary
            }
            return this._tblLocalizationSprites;
        }
    }

    protected Dictionary<string, GameObject> tableButtons
    {
        get
        {
            if (this._tblButtons == null)
            {
                this._tblButtons = new Dictionary<string, GameObject>();//create dictionary
            }
            return this._tblButtons;
        }
    }

    /// <summary>
    /// Unlike the other tables this one is public, so outside code can read or change the
    /// remembered click handlers.
    /// </summary>
    public Dictionary<string, UIEventListener.VoidDelegate> tableButtonClickHandlers
    {
        get
        {
            if (this._tblButtonClickHandlers == null)
            {
                this._tblButtonClickHandlers = new Dictionary<string, UIEventListener.VoidDelegate>();//create dictionary
            }
            return this._tblButtonClickHandlers;
        }
    }

    protected Dictionary<string, UIEventListener.BoolDelegate> tableButtonPressHandlers
    {
        get
        {
            if (this._tblButtonPressHandlers == null)
            {
                this._tblButtonPressHandlers = new Dictionary<string, UIEventListener.BoolDelegate>();//create dictionary
            }
            return this._tblButtonPressHandlers;
        }
    }

    /// <summary>
    /// The current GUI game object.
    /// </summary>
    /// <value>The GUI object.</value>
    public GameObject GUIObject
    {
        // Null until LoadGUI has run.
        get { return m_gameobject; }
    }

    /// <summary>
    /// Method to create the GUI.
    /// </summary>
    public virtual void CreateGUI()
    {
    }

    /// <summary>
    /// Method called after the GUI has been created. Use this to Get and cache references to any UI components contained in the GUI.
    /// </summary>
    /// <param name="panel">Panel.</param>
    protected virtual void Initialize(GameObject panel)
    {
    }

    /// <summary>
    /// Loads and instantiates the GUI prefab and scales full screen sprites to the screen
    /// </summary>
    public GameObject LoadGUI(string prefabName)
    {
        // The prefab is loaded only once, so a later call with a different prefabName still uses
        // the first prefab. Resources.Load returns null when nothing exists at the path, and
        // Instantiate then fails.
        if (m_prefab == null)
        {
            m_prefab = Resources.Load(prefabName) as GameObject;
        }

        // Reusing the existing instance keeps repeated calls from spawning duplicate GUIs.
        if (m_gameobject == null)
        {
            m_gameobject = GameObject.Instantiate(m_prefab) as GameObject;
        }


        //Assuming there is a prototype 1280*640
        foreach (UISprite obj in m_gameobject.GetComponentsInChildren<UISprite>())
        {
          
            // A sprite counts as full screen only when its local y scale is exactly 640. It is
            // then stretched to the screen in pixels: a 1280 by 640 sprite on a 1920 by 1080
            // screen gets a local scale of 1920 by 1080, with z kept. This runs on every call,
            // including calls that return the cached instance.
            if(obj.gameObject.transform.localScale.y == 640)
            {
                Vector3 scale = obj.gameObject.transform.localScale;
                scale.y = Screen.height;
                scale.x = Screen.width;
                obj.gameObject.transform.localScale = scale;
            }

        }

        return m_gameobject;
    }



    /// <summary>
    /// Adds a label to the View's label dictionary
    /// </summary>
    /// <param name="name">Label name</param>
    /// <param name="parent">Label's parent.</param>
    public void AddLabel(string name, GameObject parent)
    {
        // if the label is already added
        if (this.tableLabels.ContainsKey(name))
        {
            // Duplicates are refused rather than replaced, so the first registration of a name
            // stays in effect.
            Debug.LogWarning("View already has label named " + name);
            return;
        }
        // otherwise, add it to the dictionary
        UILabel Label = this.GetChildComponent<UILabel>(name, parent);
        // A missing child or a missing UILabel has already been logged by GetChildComponent.
        // Nothing is added, so later GetLabel calls for this name return null.
        if (Label != null)
        {
            this.tableLabels.Add(name, Label);
        }
    }

    /// <summary>
    /// Get the UI label gameobject.
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    protected UILabel GetLabel(string name)
    {
        if (this.tableLabels.ContainsKey(name))
        {
            return this.tableLabels[name];
        }
        Debug.LogWarning("View does not have a label named " + name);
        return null;
    }

    /// <summary>
    /// Set text of label with given name
    /// </summary>
    /// <param name="name">Name.</param>
    /// <param name="text">Text.</param>
    public void SetLabelText(string name, string text)
    {
        // An unregistered name only logs a warning and leaves the text unchanged.
        UILabel label = GetLabel(name);
        if (label != null)
        {
            label.text = text;
        }
    }

    /// <summary>
    /// Adds a GameObject button to the View's button dictionary
    /// </summary>
    /// <param name="name">GameObject name</param>
    /// <param name="parent">GameObject's parent.</param>
    public void AddButton(string name, GameObject parent)
    {
        // if the button is already added
        if (this.tableButtons.ContainsKey(name))
        {
            Debug.LogWarning("View already has button named " + name);
            return;
        }

        // otherwise add it to the dictionary
        GameObject button = this.GetChild(name, parent);
        if (button != null)
        {
            tableButtons.Add(name, button);
        }

    }

    public void AddSprite(string name, GameObject parent)
    {
        // if the sprite is already added
        if (this.tableSprites.ContainsKey(name))
        {
            Debug.LogWarning("View already has button named " + name);
            return;
        }

        // otherwise add it to the dictionary
        GameObject button = this.GetChild(name, parent);
        if (button != null)
        {
            // The sprite table and the button table are separate, so the same path can be
            // registered in each without a duplicate warning.
            tableSprites.Add(name, button.GetComponent<UISprite>());
        }

    }

    /// <summary>
    ///  Get the UI button gameobject.
    /// </summary>
    /// <param name="name">name of the button</param>
    /// <returns></returns>
    public GameObject GetButton(string name)
    {
        // The add and remove handler methods use this lookup, so an unregistered path logs a
        // warning here and then another in the caller.
        if (this.tableButtons.ContainsKey(name))
        {
            return this.tableButtons[name];
        }
        Debug.LogWarning("View does not have a button named " + name);
        return null;
    }

    protected UISprite GetSprite(string name){
        if (this.tableSprites.ContainsKey(name))
        {
            return this.tableSprites[name];
        }
        Debug.LogWarning("View does not have a Sprite named " + name);
        return null;
    }

    /// <summary>
    /// Returns a list of all the UI GUI owned by this View.
    /// </summary>
    /// <returns></returns>
    protected List<GameObject> GetAllUIGO()
    {
        // Buttons come first, then the GameObjects of labels; registered sprites are not included.
        List<GameObject> allUIGOs = new List<GameObject>();
        // UI GOs are contained in a dictionary. The dictionary maps the UI's name to it's GameObject.
        foreach (var button in tableButtons.Values)
        {
            allUIGOs.Add(button);
        }
        foreach (var label in tableLabels.Values)
        {
            allUIGOs.Add(label.gameObject);
        }
        return allUIGOs;
    }

    //---Click Handlers ----------------------------------------------

    /// <summary>
    /// Attach a UIEventListener.VoidDelegate click handler to a UI component.
    /// </summary>
    /// <param name="name"></param>
    /// <param name="handler"></param>
    public void AddButtonClickHandler(string name, UIEventListener.VoidDelegate handler)
    {
        GameObject go = this.GetButton(name);
        if (go != null)
        {
            // The handler is added to the listener's onClick, so adding the same handler twice
            // makes it fire twice. The object must carry a UIButton component, which is enabled
            // here.
            UIEventListener.Get(go).onClick += handler;
            tableButtonClickHandlers[name] = handler;
            go.GetComponent<UIButton>().enabled = true;
        }
        else
        {
            Debug.LogWarning("No button named " + name + " to add click handler");
        }
    }

    /// <summary>
    /// Remove a handler from a button click.
    /// </summary>
    /// <param name="name"></param>
    public void RemoveButtonClickHandler(string name, UIEventListener.VoidDelegate handler)
    {
        GameObject go = this.GetButton(name);
        if (go != null)
        {
            // The table entry for this name is removed whichever handler is passed. The UIButton
            // is disabled even if other click handlers remain attached.
            UIEventListener.Get(go).onClick -= handler;
            tableButtonClickHandlers.Remove(name);
            go.GetComponent<UIButton>().enabled = false;
        }
        else
        {
            Debug.LogWarning("No button named " + name + " to remove click handler");
        }
    }

    //---Press Handlers----------------------------------------
    public void AddButtonPressHandler(string name, UIEventListener.BoolDelegate handler)
    {
        GameObject go = this.GetButton(name);
        if (go != null)
        {
            // Press handlers receive true on press and false on release. Adding one does not
            // enable the UIButton, unlike adding a click handler, while removing one disables it.
            UIEventListener.Get(go).onPress += handler;
            tableButtonPressHandlers[name] = handler;
        }
        else
        {
            Debug.LogWarning("No button named " + name + " to add click handler");
        }
    }

    public void RemoveButtonPressHandler(string name, UIEventListener.BoolDelegate handler)
    {
        GameObject go = this.GetButton(name);
        if (go != null)
        {
            UIEventListener.Get(go).onPress -= handler;
            tableButtonPressHandlers.Remove(name);
            go.GetComponent<UIButton>().enabled = false;
        }
        else
        {
            Debug.LogWarning("No button named " + name + " to remove click handler");
        }
    }

    /// <summary>
    /// Add all the handlers in our handler tables to the buttons.
    /// </summary>
    public void AddButtonHandlers()
    {
        // ---Click Handlers
        foreach (KeyValuePair<string, UIEventListener.VoidDelegate> item in tableButtonClickHandlers)
        {
            GameObject go = GetButton(item.Key);
            if (go == null)
            {
                continue;
            }
            // This subscribes again on top of any existing subscription, so pair it with
            // RemoveButtonHandlers. Called right after AddButtonClickHandler, it makes each
            // handler fire twice.
            UIEventListener.Get(go).onClick += item.Value;
            go.GetComponent<UIButton>().enabled = true;
        }

        //---Press Handlers
        foreach (KeyValuePair<string, UIEventListener.BoolDelegate> item in tableButtonPressHandlers)
        {
            GameObject go = GetButton(item.Key);
            if (go == null)
            {
                continue;
            }
            UIEventListener.Get(go).onPress += item.Value;
            go.GetComponent<UIButton>().enabled = true;
        }
    }

    /// <summary>
    /// Remove all the handlers in our handler tables.
    /// </summary>
    public void RemoveButtonHandlers()
    {
        // ---Click Handlers
        foreach (KeyValuePair<string, UIEventListener.VoidDelegate> item in tableButtonClickHandlers)
        {
            GameObject go = GetButton(item.Key);
            if (go == null)
            {
                continue;
            }
            // The tables are left intact, so a later AddButtonHandlers can reattach exactly these
            // handlers.
            UIEventListener.Get(go).onClick -= item.Value;
            go.GetComponent<UIButton>().enabled = false;
        }

        //---Press Handlers
        foreach (KeyValuePair<string, UIEventListener.BoolDelegate> item in tableButtonPressHandlers)
        {
            GameObject go = GetButton(item.Key);
            if (go == null)
            {
                continue;
            }
            UIEventListener.Get(go).onPress -= item.Value;
            go.GetComponent<UIButton>().enabled = false;
        }
    }

    /// <summary>
    /// Gets the component T of  a child GameObject.
    /// </summary>
    /// <returns>The component.</returns>
    /// <param name="name">Name of the child GameObject.</param>
    /// <param name="parent">Parent.</param>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
    public T GetChildComponent<T>(string name, GameObject parent) where T : Component
    {
        GameObject child = GetChild(name, parent);
        if (child == null)
        {
            return null;
        }
        T component = child.GetComponent<T>();
        if (component == null)
        {
            // Logged here because GetChild already logs a missing child, so each failure produces
            // one warning from the step that failed.
            Debug.LogWarning(parent.name + "'s child " + name + " does not contain a " + typeof(T).Name);
            return null;
        }
        return component;
    }

    /// <summary>
    /// Returns the child GameObject of a given parent
    /// </summary>
    /// <returns>The child.</returns>
    /// <param name="name">Name of child</param>
    /// <param name="parent">Parent.</param>
    protected GameObject GetChild(string name, GameObject parent)
    {
        if (parent == null)
        {
            Debug.LogWarning("Parent GameObject should not be null");
            return null;
        }

        // The name is a slash-separated path below the parent, such as
        // Camera/Anchor/Panel/BackButton, so FindChild walks the hierarchy rather than matching a
        // single child name.
        Transform child = parent.transform.FindChild(name);
        if (child == null)
        {
            Debug.LogWarning(parent.name + " does not contain child " + name);
            return null;

        }
        return child.gameObject;
    }

    //------------------------------------
    //--- Dynamic Localization Functions ----------------------------

    /// <summary>
    /// Start dynamically localizing the passed-in list of UI Sprites. This will try to set each sprite's atlas texture to its Japanese version according to its name.
    /// For example, if a sprite's name is "blank", and the UiSprites.dat has an entry of "blank", it will set the sprite's texture to the corresponding Japanese textuer.
    /// </summary>
    /// <param name="sprites">Sprites to localize.</param>
    protected void StartLocalizingSprites(List<UISprite> sprites)
    {
        // The list is handed to Static_LocalizationManager.getInstance as it is; this class keeps
        // no record of which sprites were localized.
        Static_LocalizationManager.getInstance.setListSpritesNameToJPVersion(sprites);
    }

    protected void startLocalizingSprite(UISprite sprite)
    {
        Static_LocalizationManager.getInstance.setSpriteNameToJPVersion(sprite);
    }

    /// <summary>
    /// Localizes all UI Sprites of this View.
    /// </summary>
    protected void StartLocalizingSprites()
    {
        // Covers only sprites registered through AddSprite. An empty table skips the manager call
        // and logs the dictionary's ToString, which is its type name rather than its contents.
        if (tableSprites.Count > 0)
        {
            Static_LocalizationManager.getInstance.setDictionarySpritesNameToJPVersion(tableSprites);
        }
        else
        {
            Debug.LogWarning(tableSprites.ToString() + " does not contain any key-value pairs");
        }
    }

}
