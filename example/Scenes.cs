/*
 * Builds the objects of each scene by hand when the Host loads it, and ties the game's scripts
 * together through their public fields and button listeners. Both builders call Common first,
 * which leaves canvas, curtain and music in static fields for the rest of the builder to hand to
 * scripts. Make, Image and Button create a child under a parent, possibly hidden, with a texture
 * from Resources and a click listener. Because the Host builds with loading set, no script gets
 * Awake or OnEnable until the whole scene exists, so every field set here is in place first.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>The game's two scenes, built from the scripts in src/ with their fields set as the
/// scenes' inspectors would. Creation order stands in for Unity's script execution order.</summary>
public static class Scenes
{
    /// <summary>
    /// Filled by Common and read by the rest of the same builder; each scene build replaces them.
    /// </summary>
    static Transform canvas;
    static Animation curtain;
    static AudioSource music;

    /// <summary>
    /// Resources.Load gives null for a missing file, which leaves the image blank.
    /// </summary>
    static Texture Tex(string path) => Resources.Load<Texture>(path);

    static GameObject Make(string name, Transform parent = null, bool shown = true)
    {
        var g = new GameObject(name);
        // Without a parent the object is a root one, which the next scene load destroys unless it
        // is kept.
        g.transform.SetParent(parent, false);
        // Hiding an object during a scene build fires no OnDisable, since the Host ignores
        // visibility changes while loading.
        g.SetActive(shown);
        return g;
    }

    static GameObject Image(string name, Transform parent, string texture, bool shown = true)
    {
        var g = Make(name, parent, shown);
        g.AddComponent<RawImage>().texture = texture == null ? null : Tex(texture);
        return g;
    }

    // A button, with what its inspector calls on a click.
    static GameObject Button(string name, Transform parent, UnityAction onClick = null, string texture = null, bool shown = true)
    {
        var g = texture == null ? Make(name, parent, shown) : Image(name, parent, texture, shown);
        var button = g.AddComponent<Button>();
        // Listeners added in code are not copied by Instantiate, so a copy of this button starts
        // with none.
        if (onClick != null) button.onClick.AddListener(onClick);
        return g;
    }

    // In both scenes: the objects that the game keeps across scenes, the camera, canvas, music and mute.
    static void Common()
    {
        var volume = Make("Volume").AddComponent<Volume>();
        volume.sound = volume.gameObject.AddComponent<AudioSource>();
        // Thirteen clips named sound0 to sound12, so an index into oun must lie from 0 to 12.
        volume.oun = Enumerable.Range(0, 13).Select(i => new AudioClip { name = "sound" + i }).ToArray();
        // LoadingText and NetworkErrorWindow get no Awake until their objects and the hidden
        // loading parent are all shown, because the Host wakes only objects active in the
        // hierarchy.
        volume.loading = Make("loading", volume.transform, false);
        var text = Make("LoadingText", volume.loading.transform);
        text.AddComponent<Text>();
        text.AddComponent<LoadingText>();
        volume.NetworkError = Make("NetworkError", volume.loading.transform, false);
        volume.NetworkError.AddComponent<NetworkErrorWindow>();
        for (int i = 1; i <= 3; i++) Make("signal" + i, volume.NetworkError.transform);
        volume.load_back = Button("load_back", volume.transform, null, null, false);
        volume.admob = Make("admobdemo").AddComponent<admobdemo>();
        volume.admob.once = true;
        volume.admob.DisplayVideo = true;
        Make("GameManager").AddComponent<GameManager>();
        music = Make("Music").AddComponent<AudioSource>();
        Make("Main Camera").AddComponent<Camera>();
        var cube = Make("Cube");
        cube.AddComponent<Collider>();
        cube.transform.localPosition = new Vector3(0, 0, 10);

        canvas = Make("Canvas").transform;
        canvas.gameObject.AddComponent<Canvas>();
        canvas.gameObject.AddComponent<MyCanvas>();
        var mute = Button("Mute", canvas, null, "UI/sound_on").AddComponent<Mute>();
        mute.music = music;
        mute.on = Tex("UI/sound_on");
        mute.off = Tex("UI/sound_off");
        // Bound here rather than through Button, because the Mute script only exists once the
        // button does.
        mute.GetComponent<Button>().onClick.AddListener(mute.Onmute);
        // The one curtain Animation is shared by this scene's Scense and, in Level, by LevelGame.
        curtain = Make("Curtain", canvas).AddComponent<Animation>();
    }

    public static void Start()
    {
        Common();
        var scense = Make("Scense").AddComponent<Scense>();
        scense.scene = "level";
        scense.anim = curtain;
        scense.a = 2;
        Button("Play", canvas, scense.OnPlay).AddComponent<se_button>().a = 3;

        // MoreGame starts hidden, so its Awake waits until it is shown; it is made before More so
        // that More can be bound to its Show.
        var more = Make("MoreGame", canvas, false).AddComponent<MoreGame>();
        Button("More", canvas, more.Show);
        more.Infors.Add(new MoreGameInfor { AndroidIcon = new Sprite { name = "game1" }, AndroidName = "Game One", AndroidLink = "https://games.example/one" });
        more.Infors.Add(new MoreGameInfor { AndroidIcon = new Sprite { name = "game2" }, AndroidName = "Game Two", AndroidLink = "https://games.example/two" });
        more.MoreGameContainer = Make("Container", more.transform).transform;
        var item = Button("Item", more.MoreGameContainer);
        Make("Icon", item.transform).AddComponent<Image>();
        Make("Name", item.transform).AddComponent<Text>();
        Button("Close", more.transform, more.OnBtnCloseClick);
        Button("Privacy", more.transform, more.Onprav);
    }

    public static void Level()
    {
        Common();
        var scense = Make("Scense").AddComponent<Scense>();
        scense.scene = "start";
        scense.anim = curtain;
        Button("back", canvas, scense.Onback).AddComponent<se_back>();

        // The inventory, the used items, the marker and the detail view lie outside Root.
        var bar = Make("Bar", canvas).transform;
        var inventory = Make("Props", bar).transform;
        // dy, itm and the detail view start hidden; detail has no texture until a script sets one.
        var dy = Make("dy", bar, false).transform;
        var itm = Button("itm", bar, null, null, false);
        var detail = Image("PropsXX", bar, null, false).GetComponent<RawImage>();

        var room = Make("Room", canvas);
        // Four walls with textures UI/wall0 to UI/wall3, only wall0 shown, so scripts under the
        // other walls, such as Password_lock on wall1, wake only when their wall is shown.
        var walls = Enumerable.Range(0, 4).Select(i => Image("wall" + i, room.transform, "UI/wall" + i, i == 0)).ToArray();
        var turn = room.AddComponent<LR_Button>();
        turn.mets = walls;
        Button("left", room.transform, () => turn.Left_Right(-1));
        Button("right", room.transform, () => turn.Left_Right(1));

        // props[i] must have savenu i; item3 to item11 stand for the items of puzzles that this
        // example leaves out, so that the key can have savenu 12.
        Props_button Item(string name, string texture, int savenu, int wall, bool shown = true)
        {
            // Each item is a button under its wall at x = 100 * savenu (the key, savenu 12, sits
            // at 1200, -300), and all items share one detail view, inventory, itm and dy.
            var p = Button(name, walls[wall].transform, null, "mate1/" + texture, shown).AddComponent<Props_button>();
            p.transform.localPosition = new Vector3(100 * savenu, -300, 0);
            p.savenu = savenu;
            p.pe = new[] { Tex("mate1/" + texture), Tex("mate1/" + texture + "_icon") };
            p.PropsXX = detail;
            p.Props = inventory.gameObject;
            p.itm = itm;
            p.sx = dy;
            p.fe = new[] { Button(name + "_use", p.transform, null, null, false) };
            return p;
        }
        var driver = Item("screwdriver", "screwdriver", 0, 0);
        driver.rep = new[] { Tex("mate1/screwdriver_broken") };
        var picture = Item("picture", "picture", 1, 0);
        picture.rep = new[] { Tex("mate1/picture_back") };
        picture.me = true;
        var battery = Item("battery", "battery", 2, 0);
        battery.prop = true;
        // The battery alone gets a second entry, the hidden battery_prop button, so its fe holds
        // two buttons and every other item's holds one.
        battery.fe = new[] { battery.fe[0], Button("battery_prop", battery.transform, null, null, false) };
        // Range(3, 9) yields 3 to 11: nine hidden items on wall 2 with the thing texture, which
        // with the three above and the key make 13 props whose index equals savenu.
        var others = Enumerable.Range(3, 9).Select(i => Item("item" + i, "thing", i, 2, false)).ToArray();
        var key = Item("key", "key", 12, 0);
        var props = new[] { driver, picture, battery }.Concat(others).Append(key).Select(p => p.gameObject).ToArray();

        var lockPanel = Make("Lock", walls[1].transform);
        var password = lockPanel.AddComponent<Password_lock>();
        password.number = Enumerable.Range(0, 10).Select(i => Image("digit" + i, lockPanel.transform, "mate1/_" + i).GetComponent<RawImage>()).ToArray();
        Button("lock_left", lockPanel.transform, () => password.OnRight_left(-1));
        Button("lock_right", lockPanel.transform, () => password.OnRight_left(1));
        Button("lock_back", lockPanel.transform, password.Onback);
        password.Starry_sky = Image("Starry_sky", walls[1].transform, "UI/starry_sky");
        password.Drawer = Make("Drawer", walls[1].transform);
        password.Open = Make("Open", password.Drawer.transform, false);

        var bolt = Button("bolt", walls[2].transform, null, "UI/bolt");
        bolt.GetComponent<Button>().onClick.AddListener(() => bolt.SetActive(false));
        var boltDriver = bolt.AddComponent<Bolt_driver>();
        boltDriver.props = driver;
        // driver1 and driver2 are the very texture objects held by the screwdriver's pe[0] and
        // rep[0].
        boltDriver.driver1 = driver.pe[0];
        boltDriver.driver2 = driver.rep[0];

        var door = Button("door", walls[3].transform, null, "UI/door").AddComponent<se_button>();
        door.a = 4;
        door.GetComponent<Button>().onClick.AddListener(door.Ondoor);

        Make("AutomaticSave").AddComponent<AutomaticSave>().props = props;
        var archive = Make("JsonArchiveControl").AddComponent<JsonArchiveControl>();
        archive.props = props;
        archive.prpo = inventory;
        archive.dy = dy;
        // Root is the room, which holds the walls, turn buttons and items but not the bar.
        Make("LevelControl").AddComponent<LevelControl>().Root = room;

        var end = Make("End", canvas);
        var endAnimation = end.AddComponent<Animation>();
        var ending = end.AddComponent<animt>();
        // Confetti and Congratulations start hidden, so the home button under Congratulations
        // cannot be tapped until it is shown.
        ending.Confetti = Make("Confetti", end.transform, false);
        ending.Congratulations = Make("Congratulations", end.transform, false);
        Button("home", ending.Congratulations.transform, ending.OnBack);
        // Made last, so the Host wakes and starts LevelGame after every other script made for this
        // scene.
        var levelGame = Make("LevelGame").AddComponent<LevelGame>();
        levelGame.anim = curtain;
        levelGame.Congratulations = endAnimation;
        levelGame.start_scene = scense;
        levelGame.Music = music;
    }
}
