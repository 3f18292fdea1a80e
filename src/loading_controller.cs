/*
 * Awake shows a random loading sprite, adding _JP for Japanese, then removes this component.
 */
using UnityEngine;
using System;

public class loading_controller : MonoBehaviour {

    public string[] en_images;
// Use this for initialization
void Awake () {

    // Integer Range excludes its max, so any index from 0 to Length-1 can be picked; an empty
    // array throws.
    string im = en_images[UnityEngine.Random.Range(0, en_images.Length)];
    UnityEngine.Debug.Log(im);

    if(Static_LocalizationManager.getInstance.isJapaneseLanguage())
    {
        im = im + "_JP";
    }

    GetComponent<UISprite>().spriteName = im;


    GetComponent<UISprite>().MakePixelPerfect();

    // destroy script
    Destroy(this);

}
}
