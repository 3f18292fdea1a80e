/*
 * Shared plain object, created on first read of instance, that holds a loading time stamp, an
 * image name and an intro flag.
 */
using UnityEngine;

public class static_loading_timing {
	public float time_stamp_loading;
	public string loading_image = string.Empty;
	public bool fromIntro = true;
    private static static_loading_timing _instance = null;
    public static static_loading_timing instance
    {
       get
       {
        if( _instance == null )
        {
            _instance = new static_loading_timing();
         
        }
           
        return _instance;     
       }
    }
}
