using UnityEngine;

/// <summary>
/// QTE obstacle identity.
/// </summary>
public class QTEVC : MonoBehaviour {
	public int id;
	public LevelType levelType;
}
