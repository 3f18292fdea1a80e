/*
 * Plain data record for one QTE prompt: trigger and direction types, sprite, objects, and original
 * position and scale.
 */
using UnityEngine;

// variables to control QTE
public class QTEVDC
{
	public QTETriggerType triggerType;
	public QTEDirectionType directionType;
	public UISlicedSprite spriteScript;
	public Vector3 orginalPosition;
	public Vector3 originalScale;
	public GameObject go;
	public GameObject background;
}
