using UnityEngine;

#if UNITY_ANDROID
public class AndroidDisplay {
  private static AndroidJavaObject androidScreenRotation;
  
  public static void InstantiateScreenRotation(){
    if(androidScreenRotation == null)
      androidScreenRotation = new AndroidJavaObject("com.gartatix.display.ScreenRotation");
    
  }
  
  public static int GetScreenRotation(){
    return androidScreenRotation.Call<int>("getScreenRotation");
  }
  
}
#endif
