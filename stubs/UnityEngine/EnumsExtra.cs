// Stand-in for the Unity engine: an engine enum that Enums.cs lacks (used with SendMessage/BroadcastMessage).
namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
