using UnityEngine;

#if UNITY_ANDROID
/// <summary>
/// Provide access to In-app purchases features on Android platform
/// </summary>
public class AndroidInAppBilling {

  #region Constants
  public const string TAG = "AndroidInApp";
  #endregion
  
  #region Private Members
  private static AndroidJavaObject AndroidObject;
  #endregion
  #region Private Properties
  /// <summary>
  /// Access to the bridge between the Unity Layer and the In-app Billing Service in 
  /// the Android layer.
  /// </summary>
  /// <value>A reference to the unity bridge to the In-app Service on Android Platform</value>
  private static AndroidJavaObject AndroidInstance {
    get {
      if (AndroidObject == null) {
        using (var actClass = new AndroidJavaClass("com.gartatix.plugins.store.IabUnityBridge")) {
            AndroidObject = actClass.CallStatic<AndroidJavaObject>("getInstance");
        }
      }
      return AndroidObject;
    }
  }
  #endregion
  #region Public Static Methods
  /// <summary>
  /// Initiates the purchase procedure of the item identified by <param>productId</param>.
  /// This method is asynchronous and will send back the purchase results to 
  /// the method OnPurchaseResult of the listener <see cref="AndroidListener"/>.
  /// </summary>
  /// <param name="productId">A literal string identifying the product, as registered with the Play Market</param>
  /// <param name="publicKey">The base64 encoded public key for the android application account in Play Market</param> 
  public static void PurchaseItem(string requestTag, string productId, string publicKey){
    Debug.LogWarning("---------------purchase now: "+productId);
    AndroidInstance.Call("purchaseItem", requestTag, productId, publicKey);
  }
  #endregion
}
#endif
