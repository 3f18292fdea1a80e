#if UNITY_ANDROID
using UnityEngine;

/// <summary>
/// Provide access to Twitter features on Android Platform
/// </summary>
public class AndroidTwitter {

  #region Constants
  private const string URL_CALLBACK = "oauth://redsrevenge";
  #endregion

  #region Private Members
  private static AndroidJavaObject AndroidInstance;
  #endregion

  #region Public Static Methods

  private static void Instantiate(string consumerKey, string consumerSecret){
    if (AndroidInstance == null) {
      using (var androidClass = new AndroidJavaClass("com.gartatix.plugins.social.twitter.TwitterUnityBridge")) {
          AndroidInstance = androidClass.CallStatic<AndroidJavaObject>("getInstance", consumerKey, consumerSecret, URL_CALLBACK);
      }
    }
  }

  public static bool IsLoggedIn(string consumerKey, string consumerSecret){
    Instantiate(consumerKey, consumerSecret);
    return AndroidInstance.Call<bool>("isLoggedIn");
  }

  public static void Login(string requestTag, string consumerKey, string consumerSecret) {
    Instantiate(consumerKey, consumerSecret);
    Debug.LogWarning("---------------------------login twitter");
    AndroidInstance.Call("login", requestTag);
  }

  public static void Logout(string consumerKey, string consumerSecret) {
    Instantiate(consumerKey, consumerSecret);
    AndroidInstance.Call("logout");
  }

  public static void Post(string requestTag, string status, string consumerKey, string consumerSecret) {
    Instantiate(consumerKey, consumerSecret);
    AndroidInstance.Call("post", requestTag, status);
  }
  #endregion
}
#endif
