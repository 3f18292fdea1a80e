/*
 * Pairs a GameObject with its iTweenPath so both travel as one object.
 */
using UnityEngine;

public class BloodDropParams {

	public BloodDropParams()
	{}

	public GameObject go;
	public iTweenPath path;

}
