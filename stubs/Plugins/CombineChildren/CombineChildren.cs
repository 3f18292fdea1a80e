// Replacement of the Standard Assets mesh combiner CombineChildren: merging the children's meshes only speeds up
// drawing, and nothing is drawn here, so ForceMake leaves the children as they are.
using UnityEngine;

public class CombineChildren : MonoBehaviour
{
	public void ForceMake() { }
}
