/*
 * Base lifecycle for controllers: Start runs Initialize once, Update calls UpdateState only while
 * isRunning is true, and OnDestroy runs Destroy once. Subclasses override the virtual steps.
 */
using UnityEngine;

public class BasicController : MonoBehaviour  , IController {

    public bool isInitialized { get; set; }

    public bool isRunning { get; set; }

    public bool isDestroyed { get; set; }

	// Use this for initialization
	void Start () {
	    if(!this.isInitialized){this.Initialize();}
	}
	
	// Update is called once per frame
	void Update () {
        if(this.isRunning){this.UpdateState();}
	}

    void OnDestroy()
    {
        if(!this.isDestroyed){this.Destroy();}
    }

    public virtual void Initialize()
    {
        this.isInitialized = true;
        // Initialize leaves the controller stopped, so UpdateState stays idle until StartState
        // sets isRunning; an override that skips base loses this.
        this.isRunning = false;
    }

    public virtual void StartState()
    {
     this.isRunning = true;
    }

    public virtual void UpdateState()
    {
   
    }

    public virtual void StopState()
    {
        this.isRunning = false;
    }

    public virtual void DrawGUI()
    {
     
    }

    public virtual void Destroy()
    {
        this.isDestroyed = true;
    }

    
  
}
