using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// The engine stand-in is static state, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the host for the tests: builds the scene's objects, runs frames and reads the log.
/// </summary>
static class Play
{
    static StringWriter log;

    // Clears the scene; PlayerPrefs are emptied unless the game is restarted.
    public static void NewScene(bool restart = false)
    {
        Host.Clear();
        if (!restart) PlayerPrefs.DeleteAll();
        Console.SetOut(log = new StringWriter());
    }

    // Makes GameManager, SoundManager and a MenuManager with the menu prefabs, then runs the
    // first frame, which opens the initial menu.
    public static void Game(GameManager.GameState initial, params BaseMenu[] prefabs)
    {
        new GameObject("GameManager").AddComponent<GameManager>().initialState = initial;
        SoundManager sound = new GameObject("SoundManager").AddComponent<SoundManager>();
        sound.Buttons = Enumerable.Range(0, 5).Select(i => new AudioClip { name = "Button" + i }).ToArray();
        foreach (FieldInfo field in typeof(SoundManager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
            field.SetValue(sound, new AudioClip { name = field.Name });
        sound.BackGround = Enumerable.Range(0, 9).Select(i => sound.gameObject.AddComponent<AudioSource>()).ToArray();
        MenuManager menus = new GameObject("MenuManager").AddComponent<MenuManager>();
        menus.Menus = new GameObject[Enum.GetValues<GameManager.GameState>().Length];
        foreach (BaseMenu prefab in prefabs) menus.Menus[(int)Enum.Parse<GameManager.GameState>(prefab.name)] = prefab.gameObject;
        Host.RunFrames();
    }

    // An inactive prefab holding the menu T, each of whose unset GameObject fields points to an
    // inactive child of the field's name.
    public static T Prefab<T>() where T : BaseMenu
    {
        var prefab = new GameObject(typeof(T).Name);
        prefab.SetActive(false);
        T menu = prefab.AddComponent<T>();
        foreach (FieldInfo field in typeof(T).GetFields().Where(f => f.FieldType == typeof(GameObject) && f.GetValue(menu) == null))
            field.SetValue(menu, Child(prefab, field.Name, false));
        return menu;
    }

    // The room chooser's prefab, with its rooms locked.
    public static LevelSelection Rooms()
    {
        LevelSelection rooms = Prefab<LevelSelection>();
        foreach (GameObject room in new[] { rooms.Kitchen, rooms.Bedroom, rooms.Dining })
        {
            room.SetActive(true);
            Child(room, "BlackLayer");
            room.AddComponent<SpriteButton>().enabled = false;
        }
        rooms.CatScene.SetActive(true);
        rooms.CatScene.AddComponent<Button>().enabled = false;
        rooms.CatScene.AddComponent<TweenScale>().enabled = false;
        return rooms;
    }

    public static GameObject Child(GameObject parent, string name, bool active = true)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.SetActive(active);
        return child;
    }

    // The object at a path of child names below the root, and the root's first n children.
    public static GameObject At(Component root, string path) => path.Split('/').Aggregate(root.transform, (t, n) => t.Find(n)).gameObject;
    public static GameObject At(GameObject root, string path) => At(root.transform, path);
    public static GameObject[] Kids(GameObject parent, int n) => Enumerable.Range(0, n).Select(i => parent.transform.GetChild(i).gameObject).ToArray();

    // The live copy of the open menu T.
    public static T Open<T>() where T : BaseMenu => UnityEngine.Object.FindObjectOfType<T>();

    public static void Frames(float seconds = 0) => Host.RunFrames(seconds);

    // Physics' part: the dragged object's collider reaches the target.
    public static void Drag(GameObject dragged, GameObject target, string message = "OnTriggerEnter2D")
    {
        target.SendMessage(message, dragged.GetComponent<Collider2D>() ?? dragged.AddComponent<BoxCollider2D>());
    }

    public static bool Playing(AudioClip clip) => SoundManager.Instance.gameObject.GetComponentsInChildren<AudioSource>().Any(s => s.clip == clip && s.isPlaying);
    public static bool Track(int track) => SoundManager.Instance.BackGround[track].isPlaying;
    public static bool Logged(string text) => log.ToString().Contains(text);
}
