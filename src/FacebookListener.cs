/*
 * Handles login outcomes; success and failure both only log a message and stop the loading
 * spinner.
 */
using UnityEngine;

public class FacebookListener : MonoBehaviour {
  
  public OptionsState optionStateRef;
  
  public void SuccessLogin(){
    Debug.Log ("SUCESSS");
    ActivityLoader.Stop();
  }
  
  public void FailedLogin(){
    Debug.Log ("FAILED");
    ActivityLoader.Stop();
  }
}
