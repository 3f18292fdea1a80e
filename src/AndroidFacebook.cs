using UnityEngine;

#if UNITY_ANDROID
/// <summary>
/// Provide access to Facebook features on Android Platform
/// </summary>
public class AndroidFacebook {
  
  #region Private Members
  private static AndroidJavaObject AndroidInstance;
  #endregion
  
  #region Public Static Methods
  private static void Instantiate(string appKey){
    if (AndroidInstance == null) {
      using (var androidClass = new AndroidJavaClass("com.gartatix.plugins.social.facebook.FacebookUnityBridge")) {
          AndroidInstance = androidClass.CallStatic<AndroidJavaObject>("getInstance", appKey);
      }
    }
  }

  public static bool IsLoggedIn(string appKey){
    Instantiate(appKey);
    bool success = AndroidInstance.CallStatic<bool>("isLoggedIn");
    Debug.LogWarning("---------------------- is logged in? "+success);
    return success;
  }

  /// <summary>
  /// Login the specified requestTag and appKey.
  /// </summary>
  /// <param name="requestTag">Request tag.</param>
  /// <param name="appKey">App key.</param>
  public static void Login(string requestTag, string appKey) {
    Instantiate(appKey);
    AndroidInstance.Call("login", requestTag);
  }

  public static void GetUserInfo(string requestTag, string appKey){
    Instantiate(appKey);
    AndroidInstance.Call("getUserInfo", requestTag);
  }

  public static void Logout(string appKey) {
    Instantiate(appKey);
    AndroidInstance.CallStatic("logout");
  }

  public static void Invite(string requestTag, string message, string appKey) {
    Instantiate(appKey);
    Debug.LogWarning("---------------------invite: "+message);
    AndroidInstance.Call("inviteFriends", requestTag, message);
  }

  public static void Post(string requestTag, string message, string name, string caption, string description, string link, string picture, string appKey) {
    Instantiate(appKey);
    AndroidInstance.Call("post", requestTag, message, name, caption, description, link, picture);
  }
  #endregion
}
#endif
