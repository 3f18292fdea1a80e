using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

#if UNITY_ANDROID
/// <summary>
/// Receiver for responses from the operations made to Android Plugin methods
/// </summary>
public class AndroidListener : MonoBehaviour {
  
  #region Constants
  private const string REQUEST_TAG = "request";
  private const string SUCCESS_TAG = "success";
  #endregion
  #region Methods
  /// <summary>
  /// Parser the string response from the In-App Purchase Service and updates the custom InAppPurchase Manager registered
  /// for the given request tag.
  /// </summary>
  /// <param name="message">String result given form In-App Purchase Service</param>
  public void OnPurchaseResult(string message) {
    Debug.LogWarning("---------- result: "+message);
    Dictionary<string, string> dic = ParseResultMessage("OnPurchaseResult", message);
    if (dic != null) {
      InAppPurchaseManager.Unlock(dic[REQUEST_TAG], bool.Parse(dic[SUCCESS_TAG]), string.Empty);
    }
  }
  
  public void OnFacebookLogin(string message) {
    Debug.LogWarning("---------- result: "+message);
    Dictionary<string, string> dic = ParseResultMessage("OnFacebookLogin", message);
    if (dic != null) {
      Facebook.Unlock(dic[REQUEST_TAG], bool.Parse(dic[SUCCESS_TAG]), string.Empty);
    }
  }
  
  public void OnFacebookGetUserInfo(string message) {
    Debug.LogWarning("---------- result: "+message);
    Dictionary<string, string> dic = ParseResultMessage("OnFacebookGetUserInfo", message);
    if (dic != null) {
      Facebook.Unlock(dic[REQUEST_TAG], bool.Parse(dic[SUCCESS_TAG]), string.Empty);
    }
  }
  
  public void OnFacebookInvite(string message) {
    Debug.LogWarning("---------- result: "+message);
    Dictionary<string, string> dic = ParseResultMessage("OnFacebookInvite", message);
    if (dic != null) {
      Facebook.Unlock(dic[REQUEST_TAG], bool.Parse(dic[SUCCESS_TAG]), string.Empty);
    }
  }
  
  public void OnTwitterLogin(string message){
    Debug.LogWarning("---------- result: "+message);
    Dictionary<string, string> dic = ParseResultMessage("OnTwitterLogin", message);
    if (dic != null) {
      Twitter.Unlock(dic[REQUEST_TAG], bool.Parse(dic[SUCCESS_TAG]), string.Empty);
    }
  }
  
  private static Dictionary<string, string> ParseResultMessage(string methodName, string message) {
    Dictionary<string, string> result = message.Split(';')
      .Select(part => part.Split('='))
      .Where(part => part.Length == 2)
      .ToDictionary(sp => sp[0], sp => sp[1]);
    if (result.ContainsKey(REQUEST_TAG) && result.ContainsKey(SUCCESS_TAG)) {
      return result;
    } else {
      Debug.LogError(methodName+": Invalid result message ("+message+")");
    }
    return null;
  }
  #endregion
}
#endif
