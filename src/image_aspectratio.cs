/*
 * On start, sizes the attached NGUI sprite to its pixels, multiplies its x and y scale by
 * size_ratio, then removes this component so it runs once.
 */
using UnityEngine;

public class image_aspectratio : MonoBehaviour {

    public float size_ratio = 0.55f;

    public image_aspectratio(float ratio)
    {
        size_ratio = ratio;
    }

    void Start() 
    {
        UISprite sprite = GetComponent<UISprite>();
        sprite.MakePixelPerfect();
        Vector3 scale = sprite.transform.localScale;
        // A local scale of 200 by 100 with ratio 0.55 becomes 110 by 55; z is left unchanged.
        scale.x = scale.x * size_ratio;
        scale.y = scale.y * size_ratio;
        sprite.transform.localScale = scale;
        Destroy(this);
    }

}
