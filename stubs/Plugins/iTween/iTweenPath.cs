// Replacement of iTween's path-editor add-on: iTweenPath, a named list of path nodes kept on an object.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
	public string initialName;
	public string pathName;
	public bool pathVisible = true;
	public List<Vector3> nodes = new List<Vector3>();
}
