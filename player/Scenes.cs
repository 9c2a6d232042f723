// The four scenes, built in code as the Unity editor would lay them: the objects, their components
// and the inspector values the scripts read. Art is a blank placeholder: a sprite name, a clip length.
using System.Linq;
using UnityEngine;

public static class Scenes
{
    public static void Register()
    {
        // These names are what Engine.Load and the player's scene argument look up; the player
        // opens on Start, which builds Menu.
        Engine.Register("Start", Menu);
        Engine.Register("Game", Game);
        Engine.Register("Demo", SdkDemo);
        Engine.Register("Turret", TurretDemo);
    }

    /// <summary>
    /// With prefab true the object comes from Engine.Prefab instead of the constructor. The parent
    /// is set before localPosition, so x and y count from the parent; z is always 0.
    /// </summary>
    static GameObject Obj(string name, float x, float y, Transform parent = null, bool prefab = false)
    {
        var go = prefab ? Engine.Prefab(name) : new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// The Renderer is what lets Look list the object.
    /// </summary>
    static T Shown<T>(string name, float x, float y, Transform parent = null, bool prefab = false) where T : Component
    {
        var go = Obj(name, x, y, parent, prefab);
        go.AddComponent<Renderer>();
        return go.AddComponent<T>();
    }

    static tk2dSprite Sprite(string name, string sprite, float x, float y, Transform parent = null, bool prefab = false)
    {
        var s = Shown<tk2dSprite>(name, x, y, parent, prefab);
        s.spriteName = sprite;
        return s;
    }

    /// <summary>
    /// A prefab sprite at the origin carrying T, returned as that component.
    /// </summary>
    static T Prefab<T>(string name, string sprite) where T : Component => Sprite(name, sprite, 0, 0, null, true).gameObject.AddComponent<T>();

    /// <summary>
    /// The sprite takes the button's own name. The Collider lets Look report the button disabled,
    /// and the tk2dButton sends message to the target's object; the transform is returned so
    /// callers can keep it or parent to it.
    /// </summary>
    static Transform Button(string name, Component target, string message, float x, float y, Transform parent = null)
    {
        var go = Sprite(name, name, x, y, parent).gameObject;
        go.AddComponent<Collider>();
        var button = go.AddComponent<tk2dButton>();
        button.targetObject = target.gameObject;
        button.messageName = message;
        return go.transform;
    }

    /// <summary>
    /// Registers the clip by name with its length on the component's own object.
    /// </summary>
    static tk2dSpriteAnimator Animator(Component on, string clip, float length)
    {
        var animator = on.gameObject.AddComponent<tk2dSpriteAnimator>();
        animator.clips[clip] = length;
        return animator;
    }

    /// <summary>
    /// Every public AudioClip field of Sound gets a blank clip named after the field with music cut
    /// out, so a field musicJump would get the clip name Jump.
    /// </summary>
    static void SoundAndSdk()
    {
        var sound = new GameObject("Sound").AddComponent<Sound>();
        foreach (var clip in typeof(Sound).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
            clip.SetValue(sound, new AudioClip { name = clip.Name.Replace("music", "") });
        Sdk();
    }

    static void Sdk()
    {
        // The object must be named EasySDK, since the phone side's openShare answers by sending to
        // that name. The share image is a blank 64 by 64 texture.
        var sdk = new GameObject("EasySDK").AddComponent<EasySDK>();
        sdk.shareimg = new Texture2D(64, 64);
        sdk.sswAppId = "YOUR_SSW_APP_ID";
    }

    /// <summary>
    /// One object carries Camera, tk2dCamera and CameraController; given a parent, it moves with
    /// it.
    /// </summary>
    static void MainCamera(Transform parent = null)
    {
        var go = Obj("Main Camera", 0, 0, parent);
        go.AddComponent<Camera>();
        go.AddComponent<tk2dCamera>();
        go.AddComponent<CameraController>();
    }

    static void Menu()
    {
        SoundAndSdk();
        MainCamera();
        var dolphins = Sprite("dolphins", "海豚", 3, 5);
        Animator(dolphins, "Dolphins", 2);
        var menu = dolphins.gameObject.AddComponent<Dolphins>();
        // The voice button sends CloseVoice to the Dolphins behaviour, which keeps the button's
        // sprite.
        menu.Voice = Button("voice", menu, "CloseVoice", 8, 1).GetComponent<tk2dSprite>();
        // Both splashes share one sprite and the Water1 clip of length 0.5, and Dolphins keeps
        // their animators.
        menu.water_1 = Animator(Sprite("water_1", "水花", 2, 4), "Water1", 0.5f);
        menu.water_2 = Animator(Sprite("water_2", "水花", 5, 4), "Water1", 0.5f);
        Button("start", menu, "GameStart", 4, 2);
        Button("share", menu, "share", 6, 1);
        Sprite("cloud_1", "云", 2, 9).gameObject.AddComponent<Cloud>();
        Sprite("cloud_2", "云", 7, 10).gameObject.AddComponent<Cloud>();
    }

    // GameControl's object is the view: the camera, the buttons and the panels that stay on screen
    // move with it.
    static void Game()
    {
        SoundAndSdk();
        var control = new GameObject("GameControl").AddComponent<GameControl>();
        var view = control.transform;
        MainCamera(view);
        // Each prefab is a sprite at the origin with its behaviour, held by GameControl; the
        // water's animator goes on the same object.
        control.anchor = Prefab<Anchor>("anchor", "锚");
        control.boat = Prefab<Boat>("boat", "船只");
        control.tree = Prefab<Tree>("tree", "椰子树");
        control.shone = Prefab<Shone>("stone", "石头");
        control.water = Prefab<Water>("water", "水");
        Animator(control.water, "Water1", 0.4f);
        control.end = Sprite("finish", "终点", 0, 0, null, true).gameObject;
        // The two points sit at x 0 and 9 inside the view, and ButtonControl shares the left one.
        control.pointLeft = Obj("pointLeft", 0, 3, view).transform;
        control.pointRight = Obj("pointRight", 9, 3, view).transform;

        var buttons = new GameObject("ButtonControl").AddComponent<ButtonControl>();
        buttons.pointLeft = control.pointLeft;
        // Each of these transforms is stored in both ButtonControl and GameControl, so both act on
        // the same objects; stop messages ButtonControl, the jumps message GameControl.
        buttons.stopEnabled = control.stop = Button("stop", buttons, "stop", 8.5f, 9, view);
        buttons.jump_1 = control.jump_1 = Button("jump_1", control, "OneClick", 5, 1, view);
        buttons.jump_2 = control.jump_2 = Button("jump_2", control, "TwoClick", 6.5f, 1, view);
        buttons.jump_3 = control.jump_3 = Button("jump_3", control, "ThreeClick", 8, 1, view);
        // Help and pause panels share one spot in the view; resume and home sit to either side of
        // the pause panel's centre.
        buttons.HelpBack = Sprite("help", "帮助", 4.5f, 5, view).transform;
        buttons.StopBack = Sprite("pause", "暂停", 4.5f, 5, view).transform;
        Button("resume", buttons, "backGame", -1, 0, buttons.StopBack);
        Button("home", buttons, "backStart", 1, 0, buttons.StopBack);
        buttons.TimeText = Shown<tk2dTextMesh>("clock", 4.5f, 9, view);
        buttons.star = Shown<ParticleSystem>("stars", 4.5f, 6, view);
        // Shown sets no sprite name, so the rainbow gets its own afterwards.
        buttons.rainbow = Shown<tk2dClippedSprite>("rainbow", 4.5f, 7, view);
        buttons.rainbow.spriteName = "彩虹";

        // The result and victory panels are not children of the view: they stand in the world at y
        // 12.
        control.backover = Sprite("result", "结果", 0, 12).transform;
        control.defeat = Sprite("defeat", "失败", 4.5f, 3, control.backover).transform;
        buttons.victory = Sprite("victory", "胜利", 0, 12).transform;
        buttons.newRecord = Sprite("new_record", "新纪录", 7, 4, buttons.victory).transform;
        buttons.score = Shown<tk2dTextMesh>("score", 4.5f, 4, buttons.victory);
        buttons.firstrecord = Shown<tk2dTextMesh>("record_1", 4.5f, 3, buttons.victory);
        buttons.secondrecord = Shown<tk2dTextMesh>("record_2", 4.5f, 2.5f, buttons.victory);
        buttons.thirdrecord = Shown<tk2dTextMesh>("record_3", 4.5f, 2, buttons.victory);
        // Both panels get the same home, replay and share buttons at the same offsets.
        foreach (var panel in new[] { control.backover, buttons.victory })
        {
            Button("home", buttons, "backStart", 2, 1, panel);
            Button("replay", buttons, "backgame", 4.5f, 1, panel);
            Button("share", buttons, "share", 7, 1, panel);
        }

        // The game's dolphin runs Dolphin, not the menu's Dolphins, and its three best-score texts
        // sit along y 9 of the view.
        var dolphin = Sprite("dolphin", "海豚", 3, 5.7f);
        Animator(dolphin, "Dolphin", 0.3f);
        var records = dolphin.gameObject.AddComponent<Dolphin>();
        records.firstrecord = Shown<tk2dTextMesh>("best_1", 0.5f, 9, view);
        records.secondrecord = Shown<tk2dTextMesh>("best_2", 1.5f, 9, view);
        records.thirdrecord = Shown<tk2dTextMesh>("best_3", 2.5f, 9, view);
    }

    static void SdkDemo()
    {
        Sdk();
        new GameObject("Demo").AddComponent<Demo>();
    }

    // A camera 10 units above the ground looks down on the turret, whose own transform is its gun.
    static void TurretDemo()
    {
        Obj("Main Camera", 0, 10).AddComponent<Camera>();
        var explosion = Shown<Explosion>("explosion", 0, 0, null, true);
        explosion.duration = 0.5f;
        explosion.animationCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
        var bullet = Shown<Bullet>("bullet", 0, 0, null, true);
        bullet.shootDistance = 5;
        bullet.shootSpeed = 10;
        bullet.explosionPrefab = explosion;
        var turret = Shown<Turret>("turret", 0, 0);
        turret.bulletPrefab = bullet;
        // The gun is the turret's own transform, not a child object.
        turret.gun = turret.transform;
    }
}
