// Stand-in for the Unity engine: the engine's enums, with the values that the game uses.
namespace UnityEngine
{
	public enum CameraClearFlags { SolidColor, Color, Nothing }
	public enum FullScreenMovieControlMode { CancelOnInput }
	public enum FullScreenMovieScalingMode { AspectFit }
	public enum KeyCode { A, D, LeftArrow, RightArrow }
	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }
	public enum PlayMode { StopAll }
	public enum QueueMode { PlayNow }
	public enum RuntimePlatform { OSXEditor, WindowsEditor, IPhonePlayer, Android }
	public enum Space { Self }
	public enum SystemLanguage { English, Japanese }
	public enum TextureFormat { RGB24 }
	public enum WrapMode { Once, Loop, ClampForever }
}
