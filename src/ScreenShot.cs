/*
 * Coroutine that captures the rendered screen into an RGB texture and writes it as a PNG file at
 * imagePath.
 */
using UnityEngine;
using System.Collections;

public class ScreenShot
{
	public string imagePath;

	public IEnumerator screenShotEncode()
	{
		// Reading pixels any earlier would pick up a partly drawn frame.
		yield return new WaitForEndOfFrame(); // important !
		Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		texture.Apply();
		yield return 0;
		byte[] bytes = texture.EncodeToPNG();
		UnityEngine.Object.Destroy(texture);
		System.IO.File.WriteAllBytes(imagePath, bytes);
	}
}
