/*
 * Button with empty enable and hover handlers; a press only calls Init while mInitDone is false.
 */
using UnityEngine;
 
 public class UIButtonNoHover : UIButton
 {
     protected virtual void OnPress(bool isPressed)
     {
             if (!mInitDone) Init();
     }
   protected override void OnEnable() {}
     protected override void OnHover(bool isOver) {}
 }
