// The host's part of the game, and no more: it makes the scene's objects, then runs frames. Each
// line of standard input taps the button of the open menu that calls the named method, and "back"
// presses the back key; a second of frames runs after each line. The rooms' scenes are not made.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

bool quit = false;
Application.quitting += () => quit = true;

new GameObject("GameManager").AddComponent<GameManager>();
SoundManager sound = new GameObject("SoundManager").AddComponent<SoundManager>();
sound.Buttons = Enumerable.Range(0, 5).Select(i => Clip("Button" + i)).ToArray();
sound.LevelCompleted = Clip("LevelCompleted");
sound.CatPuringSound = Clip("CatPuring");
sound.LevelClick = Clip("LevelClick");
sound.ItemClick = Clip("ItemClick");
sound.Scrubing = Clip("Scrubing");
sound.FlushSound = Clip("Flush");
sound.BackGround = Enumerable.Range(0, 9).Select(i =>
{
    AudioSource source = sound.gameObject.AddComponent<AudioSource>();
    source.clip = Clip("Track" + i);
    return source;
}).ToArray();

GameObject mainMenu = Prefab("StartGameScene");
mainMenu.AddComponent<StartGameScene>().Exit = Child(mainMenu, "Exit", false);

GameObject rooms = Prefab("LevelSelection");
LevelSelection chooser = rooms.AddComponent<LevelSelection>();
chooser.Kitchen = Room(rooms, "Kitchen");
chooser.Bedroom = Room(rooms, "Bedroom");
chooser.Dining = Room(rooms, "Dining");
chooser.CatScene = Child(rooms, "CatScene", true);
chooser.CatScene.AddComponent<Button>().enabled = false;
chooser.CatScene.AddComponent<TweenScale>().enabled = false;
chooser.Girl = Child(rooms, "Girl", false);
chooser.DialogueScreen = Child(rooms, "DialogueScreen", false);
chooser.Particles = Child(rooms, "Particles", false);
chooser.CatDialogue = Child(rooms, "CatDialogue", false);

MenuManager menus = new GameObject("MenuManager").AddComponent<MenuManager>();
menus.Menus = new GameObject[Enum.GetValues<GameManager.GameState>().Length];
menus.Menus[(int)GameManager.GameState.StartGameScene] = mainMenu;
menus.Menus[(int)GameManager.GameState.LevelSelection] = rooms;

Host.RunFrames(1);
for (string line = Console.ReadLine(); line != null && !quit; line = Console.ReadLine())
{
    Console.WriteLine("> " + line);
    try
    {
        if (line.Trim() == "back")
        {
            Host.PressKey(KeyCode.Escape);
        }
        else
        {
            UnityEngine.Object.FindObjectOfType<BaseMenu>().gameObject.SendMessage(line.Trim());
        }
    }
    catch (Exception e)
    {
        Console.WriteLine(e.GetType().Name + ": " + e.Message);
    }
    Host.RunFrames(1);
}
Host.Clear();

static AudioClip Clip(string name) => new AudioClip { name = name };

// Prefabs stay inactive, so that only their copies run.
static GameObject Prefab(string name)
{
    var prefab = new GameObject(name);
    prefab.SetActive(false);
    return prefab;
}

static GameObject Child(GameObject parent, string name, bool active)
{
    var child = new GameObject(name);
    child.transform.parent = parent.transform;
    child.SetActive(active);
    return child;
}

static GameObject Room(GameObject parent, string name)
{
    GameObject room = Child(parent, name, true);
    Child(room, "BlackLayer", true);
    room.AddComponent<SpriteButton>().enabled = false;
    return room;
}
