/*
 * Plays an intro slideshow described by an XML TextAsset loaded from Resources. Initialize turns
 * each frame element into a Frame with start and end times in seconds and optional translate,
 * scale and colour ranges. It groups frames by keyframe number and gives each its own sprite
 * object cloned from the first entry of ui_sprite_list. Update advances playback time and
 * interpolates every frame of the current group, hiding the group once its first frame's end time
 * passes. After the last group it shows the loading image and dispatches IntroSlideShowFinished.
 * The skip button stays hidden until the second group.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using System.Globalization;
using System.Collections.Generic;

/// <summary>
/// One animated sprite entry. A zero vector or clear colour pair means that property is not
/// animated.
/// </summary>
internal class Frame
{
	public float time_start;
	public float time_end;
	public UIAtlas active_atlas;
	public string sprite_name = string.Empty;
	public string atlast_name = string.Empty;

	public Vector3 translate_from = Vector3.zero;
	public Vector3 translate_to = Vector3.zero;

	public Vector3 scale_from = Vector3.zero;
	public Vector3 scale_to = Vector3.zero;

	public Color color_from = Color.clear;
	public Color color_to = Color.clear;

	public GameObject sprite_linked;
}

public class SlideShowManager : MonoBehaviour {

	public GameObject[] atlases;
	public List<GameObject> ui_sprite_list;

	/// <summary>
	/// Keys are the keyframe attribute minus 3. Initialize and Update look groups up by 0 to
	/// Count-1, so keys must run contiguously from 0.
	/// </summary>
	private Dictionary< int , List<Frame> > keyframes = new Dictionary<int, List<Frame>>();
	private int keyframeindex = 0;
	/// <summary>
	/// Playback time in seconds, accumulated in Update and compared against frame start and end
	/// times.
	/// </summary>
	private float polled = 0;

	public UnityEngine.GameObject skipButton;
	public UnityEngine.GameObject loading_image;

	public float FPS = 30;
    public string videoxml = string.Empty;

    /// <summary>
    /// Update does nothing while this is false.
    /// </summary>
    private bool start_play = true;

	void Start () {
		Debug.Log("---------------------------------------------------------- Initialize intro");
		Initialize ();
		InitializeSkipButton();

		// The loading image stays hidden until the last group finishes.
		loading_image.GetComponent<UISprite>().enabled = false;
	}

	public void Initialize()
	{
		XmlDocument xmldoc 		= new XmlDocument ();
		Debug.Log (Application.persistentDataPath);
		// videoxml is a Resources path; its text must be valid XML with frame elements.
		xmldoc.LoadXml(( Resources.Load( videoxml ) as TextAsset).text );
		XmlNodeList nodes;
		XmlNode node = xmldoc.DocumentElement;
		nodes = node.SelectNodes ("descendant::frame");
		for (int i = 0; i < nodes.Count; i ++)
		{
			Frame f 				= new Frame();
			// Frame numbers become seconds by subtracting 70 and dividing by FPS; framestart 100
			// at 30 FPS gives (100 - 70) / 30 = 1 second.
			f.time_start 			= ((  float.Parse( nodes[i].Attributes["framestart"].Value, CultureInfo.InvariantCulture ) - 70 ) / FPS);
			f.time_end 				= ((  float.Parse( nodes[i].Attributes["frameend"].Value, CultureInfo.InvariantCulture ) - 70 ) / FPS);
			f.sprite_name 			= nodes[i].Attributes["sprite_name"].Value;
			f.atlast_name 			= nodes[i].Attributes["atlast_name"].Value;
			// The presence of translate_from implies translate_to also exists, each as
			// colon-separated x:y:z.
			if( nodes[i].Attributes["translate_from"] != null )
			{
                string[] words1 = nodes[i].Attributes["translate_from"].Value.Split(':');
                f.translate_from  		= new Vector3( float.Parse(words1[0], CultureInfo.InvariantCulture), float.Parse(words1[1], CultureInfo.InvariantCulture), float.Parse(words1[2], CultureInfo.InvariantCulture) );

                words1 = nodes[i].Attributes["translate_to"].Value.Split(':');
                f.translate_to  		= new Vector3( float.Parse(words1[0], CultureInfo.InvariantCulture), float.Parse(words1[1], CultureInfo.InvariantCulture), float.Parse(words1[2], CultureInfo.InvariantCulture) );
			}
			if( nodes[i].Attributes["atlast_name"] != null && nodes[i].Attributes["scale_from"] != null )
			{
                string[] words2 = nodes[i].Attributes["scale_from"].Value.Split(':');
                // Scale x and y are fractions of the screen; "0.5:1:1" on a 1280x720 screen gives
                // (640, 720, 1).
                f.scale_from  		= new Vector3( Screen.width * float.Parse(words2[0], CultureInfo.InvariantCulture), Screen.height * float.Parse(words2[1], CultureInfo.InvariantCulture), float.Parse(words2[2], CultureInfo.InvariantCulture) );

                words2 = nodes[i].Attributes["scale_to"].Value.Split(':');
                f.scale_to  		= new Vector3( Screen.width * float.Parse(words2[0], CultureInfo.InvariantCulture), Screen.height * float.Parse(words2[1], CultureInfo.InvariantCulture), float.Parse(words2[2], CultureInfo.InvariantCulture) );
			}
			if( nodes[i].Attributes["color_from"] != null )
			{
                // Colours take four colon-separated components, r:g:b:a.
                string[] words2 = nodes[i].Attributes["color_from"].Value.Split(':');

                f.color_from  		= new Color(float.Parse(words2[0], CultureInfo.InvariantCulture), float.Parse(words2[1], CultureInfo.InvariantCulture), float.Parse(words2[2], CultureInfo.InvariantCulture), float.Parse(words2[3], CultureInfo.InvariantCulture));

                words2 = nodes[i].Attributes["color_to"].Value.Split(':');
                f.color_to  		= new Color(float.Parse(words2[0], CultureInfo.InvariantCulture), float.Parse(words2[1], CultureInfo.InvariantCulture), float.Parse(words2[2], CultureInfo.InvariantCulture), float.Parse(words2[3], CultureInfo.InvariantCulture));
			}

			// Example: keyframe 3 lands in group 0 and keyframe 4 in group 1.
			int keyvalue_temp 		= int.Parse(nodes[i].Attributes["keyframe"].Value) - 3;
			if( keyframes.ContainsKey( keyvalue_temp ) == false )
			{
				keyframes.Add( keyvalue_temp, new List<Frame>() );
			}
			keyframes[ keyvalue_temp ].Add( f );

			// The first frame reuses ui_sprite_list[0]. Each later frame clones it under the same
			// parent with a full-screen default scale, so the list grows by one per extra frame.
			if( i == 0 ){
				f.sprite_linked = ui_sprite_list[0];
			}
			else
			{
				ui_sprite_list.Add( GameObject.Instantiate(ui_sprite_list[0], ui_sprite_list[0].transform.position, ui_sprite_list[0].transform.rotation ) as GameObject);
				ui_sprite_list[ ui_sprite_list.Count - 1 ].transform.parent = ui_sprite_list[0].transform.parent;
				f.sprite_linked = ui_sprite_list[ ui_sprite_list.Count - 1 ];
				f.sprite_linked.transform.localScale = new Vector3( Screen.width, Screen.height, 0.0f );
			}
		}

		// Sets each sprite's starting look: future frames are hidden, the atlas is matched by name
		// and the sprite name assigned. Lerp at 0 applies each animated property's from value.
		for(int keyframe_i = 0; keyframe_i < keyframes.Count; keyframe_i ++ )
		{
			foreach ( Frame f in keyframes[ keyframe_i ])
			{
				if( f.time_start > Time.time )
				{
					f.sprite_linked.GetComponent<UISlicedSprite>().enabled = false;
				}
				for(int i = 0; i < atlases.Length; i ++ )
				{
					if( atlases[ i ].name == f.atlast_name )
						f.sprite_linked.GetComponent<UISlicedSprite>().atlas = atlases[ i ].GetComponent<UIAtlas>();
				}
				f.sprite_linked.GetComponent<UISlicedSprite>().spriteName = f.sprite_name;

				if( f.scale_to != Vector3.zero || f.scale_from != Vector3.zero )
				{
					f.sprite_linked.transform.localScale = Vector3.Lerp( f.scale_from, f.scale_to, 0.0f);
				}

				if( f.translate_from != Vector3.zero || f.translate_to != Vector3.zero )
				{
					f.sprite_linked.transform.localPosition = Vector3.Lerp( f.translate_from, f.translate_to, 0.0f);
				}

				if( f.color_from != Color.clear || f.color_to != Color.clear )
				{
					// Only the alpha of the starting colour is applied.
					f.sprite_linked.GetComponent<UISlicedSprite>().alpha = f.color_from.a;
				}
			}
		}
	}


	private void InitializeSkipButton(){
        if (skipButton == null)
        {
            skipButton = GameObject.Find("SlideShowSkipButton");
        }
        // Hidden until Update reaches group 1. Either an assigned button or an object named
        // SlideShowSkipButton is required here.
        skipButton.SetActive(false);
    }

	void Update () {
        if (!start_play)
        {
            return;
        }

        if (keyframeindex == 1)
        {
            if (!skipButton.activeSelf)
                skipButton.SetActive(true);
        }

        // A group ends by its first frame's end time alone; the other frames in it are hidden at
        // the same moment.
        if ( keyframes[ keyframeindex ][ 0 ].time_end < polled )
	    {
            foreach (Frame f in keyframes[keyframeindex])
            {
                f.sprite_linked.GetComponent<UISlicedSprite>().enabled = false;
            }
            keyframeindex++;

            // After the last group the index returns to 0, the skip button is hidden, the loading
            // image is shown and completion is signalled.
            if (keyframeindex == keyframes.Count)
            {
                keyframeindex = 0;
                skipButton.SetActive(false);
                loading_image.GetComponent<UISprite>().enabled = true;
                PlayerSignals.IntroSlideShowFinished.dispatch();
                return;
            }
        }

        polled += Time.deltaTime;
		// Progress is measured against the group's first frame; start 1, end 3 and polled 2 give
		// 0.5. Lerp clamps values outside 0 to 1.
		float progress = ( polled - keyframes[ keyframeindex ][ 0 ].time_start ) / ( keyframes[ keyframeindex ][ 0 ].time_end - keyframes[ keyframeindex ][ 0 ].time_start );
		foreach ( Frame f in keyframes[ keyframeindex ] )
		{
			f.sprite_linked.GetComponent<UISlicedSprite>().enabled = true;

			if( f.scale_to != Vector3.zero || f.scale_from != Vector3.zero )
			{
				f.sprite_linked.transform.localScale = Vector3.Lerp( f.scale_from, f.scale_to, progress );
			}

			if( f.translate_from != Vector3.zero || f.translate_to != Vector3.zero )
			{
				f.sprite_linked.transform.localPosition = Vector3.Lerp( f.translate_from, f.translate_to, progress );
			}

			if( f.color_from != Color.clear || f.color_to != Color.clear )
			{
				// Only the alpha of the interpolated colour is applied to the sprite.
				f.sprite_linked.GetComponent<UISlicedSprite>().alpha = Color.Lerp( f.color_from, f.color_to, progress ).a;
			}
		}
	}
}
