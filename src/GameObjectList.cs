/*
 * A component holding a public, Inspector-editable list of GameObjects.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameObjectList : MonoBehaviour
{
	public List<GameObject> List;
}
