// What Unity's scene files and the Android build hold and the game's code looks up but can't grow, given to the
// engine stand-in's driver as they hold them. The start (Program) and the tests begin the game through Start.
using System.Collections.Generic;
using UnityEngine;

public static class SceneContents
{
    // Red starts at z 0 and runs along z; the run's camera intro looks from 470 ahead of her back to her
    // (src/CameraAnimation.cs:125, src/CameraController.cs:20), so the Main Camera stands at that point.
    static readonly Vector3 MainCameraPosition = new Vector3(0, 0, 470);

    // Loads the scene, creates the GameApplication object with its inspector fields and the objects that native
    // plug-ins message (kept across loads), and runs the first frame.
    public static GameApplication Start(string scene, IDictionary<string, string> fields)
    {
        EngineHost.SceneHolds = Holds;
        EngineHost.PrefabHolds = PrefabHolds;
        EngineHost.NeverGrown = new[] { typeof(BasicController) }; // the game adds its controllers itself
        // The billing plug-in's Java side, which the Android build holds.
        EngineHost.JavaClass("com.gartatix.plugins.store.IabUnityBridge", typeof(IabUnityBridge));
        EngineHost.LoadScene(scene);
        GameObject app = EngineHost.AddSceneObject("GameApplication", typeof(GameApplication), fields);
        // The object that the Skillz SDK's native side messages.
        Object.DontDestroyOnLoad(EngineHost.AddSceneObject("SkillzDelegate", typeof(SkillzDelegate), null));
        // The object that the billing plug-in's Java side answers.
        Object.DontDestroyOnLoad(EngineHost.AddSceneObject("AndroidListener", typeof(AndroidListener), null));
        EngineHost.RunFrames(1);
        return app.GetComponent<GameApplication>();
    }

    // Every scene: the Intro scene plays the menus and the runs too, until a run is restarted by loading Game.
    static void Holds(string scene)
    {
        GameObject main = EngineHost.AddSceneObject("Main Camera", typeof(Camera), null);
        main.tag = "MainCamera";
        main.transform.position = MainCameraPosition;
        EngineHost.AddSceneObject("player_enemy", typeof(Camera), null);
    }

    // The intro's slideshow prefab holds its SlideShowManager with its inspector values: the key frames' file
    // (src/Resources/IntroSlideShow.xml), no atlas, and its Slide and LoadingImage children.
    static void PrefabHolds(string path, GameObject prefab)
    {
        if (path != "Prefabs/GUI/IntroSlideShow")
            return;
        SlideShowManager slideShow = prefab.AddComponent<SlideShowManager>();
        slideShow.videoxml = "IntroSlideShow";
        slideShow.atlases = new GameObject[0];
        slideShow.ui_sprite_list = new List<GameObject> { prefab.transform.Find("Slide").gameObject };
        slideShow.loading_image = prefab.transform.Find("LoadingImage").gameObject;
    }
}
