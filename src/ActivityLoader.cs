/// <summary>
/// Multiplatform access to Activity Indicator widget functionalities.
/// </summary>
public class ActivityLoader {
  
  #region Public Enumerations
  
  /// <summary>
  /// Each member maps to one native style string in startAndroidLoader.
  /// </summary>
  public enum Style {
    DarkSmall,
    LightSmall,
    DarkLarge,
    LightLarge
  }
  #endregion
  #region Public Static Methods
  
  public static void Start(Style style){
    startAndroidLoader(style);
  }
  
  /// <summary>
  /// Unlike Start, this passes null rather than a style string to the same native call.
  /// </summary>
  public static void Stop() {
    AndroidUtils.StopActivityIndicator();
  }
  
  #endregion
  #region Private Static Methods
  
  private static void startAndroidLoader(Style style) { 
    string styleParameter;
    // Dark styles send plain size names and light ones add a "light_" prefix; e.g. LightLarge
    // sends "light_large".
    switch(style){
      case Style.DarkSmall:
        styleParameter = "small";
        break;
      case Style.DarkLarge:
        styleParameter= "large";
      break;
      case Style.LightSmall:
        styleParameter = "light_small";
      break;
      case Style.LightLarge:
        styleParameter = "light_large";
      break;
      // Only a cast value outside the four members reaches here, and it falls back to "large".
      default:
        styleParameter = "large";
        break;     
    }
    AndroidUtils.StartActivityIndicator(styleParameter);
  }
  
  private static void startIOSLoader(Style style) {}
  
  #endregion
}
