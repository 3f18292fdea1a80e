using UnityEngine;

#if UNITY_ANDROID
public class AndroidUtils {

  #region Constants
  public const string TAG = "AndroidUtils";
  private const string ANDROID_UTILS_CLASS = "com.gartatix.utils.BuildTools";
  #endregion
  #region Public Static Methods
  public static string GetPackageVersion() {
    using (var androidUtil = new AndroidJavaObject(ANDROID_UTILS_CLASS))
    return androidUtil.CallStatic<string>("getPackageVersion");
  }
  
  public static void StartActivityIndicator(string style){
    using (var androidUtil = new AndroidJavaObject(ANDROID_UTILS_CLASS))
    androidUtil.CallStatic("showProgressIndicator", style);
  }
  
  public static void StopActivityIndicator(){
    using (var androidUtil = new AndroidJavaObject(ANDROID_UTILS_CLASS))
    androidUtil.CallStatic("showProgressIndicator", null);
  }
  #endregion
}
#endif
