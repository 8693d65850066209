/*
 * Walks through the main menu, the room chooser and back navigation with every menu prefab
 * registered. Launch starts a game in the chosen state and gives the bathroom prefab two garbage
 * items and seven misplaced items, each with a ToolController. Tap calls a named method on the
 * open copy of a menu through SendMessage, as a button would. Progress is set through GameManager
 * flags, and results are read from active objects, the log, playing sounds and the two navigation
 * stacks.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameManager;

public class MenuTests
{
    static void Launch(GameState initial, bool restart = false)
    {
        // Without a restart PlayerPrefs are wiped, so first-visit content shows again.
        Play.NewScene(restart);
        SceneOne bathroom = Play.Prefab<SceneOne>();
        foreach (var (group, count) in new[] { (bathroom.Garbage, 2), (bathroom.MissplacedObjects, 7) })
            for (int i = 0; i < count; i++) Play.Child(group, "Item" + i).AddComponent<ToolController>();
        Play.Game(initial, Play.Prefab<StartGameScene>(), Play.Rooms(), bathroom, Play.Prefab<SceneOneFlush>(), Play.Prefab<SceneTwo>(),
            Play.Prefab<SceneThree>(), Play.Prefab<SceneFour>(), Play.Prefab<SceneFive>());
    }

    static void Tap<T>(string method) where T : BaseMenu => Play.Open<T>().gameObject.SendMessage(method);

    [Fact]
    public void MainMenuOpensTheRoomChooserAndAsksBeforeQuitting()
    {
        Launch(GameState.StartGameScene);
        Tap<StartGameScene>("MoreApp");
        Assert.True(Play.Logged("Application.OpenURL: https://play.google.com/store/apps/dev?id="));
        // Escape on the start menu opens the exit prompt instead of quitting; NoExit hides it, and
        // only YesExit logs Application.Quit.
        Host.PressKey(KeyCode.Escape);
        GameObject exit = Play.Open<StartGameScene>().Exit;
        Assert.True(exit.activeSelf);
        Tap<StartGameScene>("NoExit");
        Assert.False(exit.activeSelf);
        Assert.False(Play.Logged("Application.Quit"));
        Tap<StartGameScene>("YesExit");
        Assert.True(Play.Logged("Application.Quit"));
        // NextStage plays the first button clip at once, and the room chooser is on top after one
        // frame.
        Tap<StartGameScene>("NextStage");
        Assert.True(Play.Playing(SoundManager.Instance.Buttons[0]));
        Play.Frames();
        Assert.Equal(GameState.LevelSelection, GameManager.Instance.Stack_Peek);
        Tap<LevelSelection>("MoreApp");
        Assert.True(Play.Logged("Application.OpenURL: https://play.google.com/store/apps/dev?id=DEVELOPER_ID"));
    }

    [Fact]
    public void RoomChooserShowsProgressTheGuideOnceAndPurrs()
    {
        Launch(GameState.LevelSelection);
        LevelSelection rooms = Play.Open<LevelSelection>();
        // On a first visit the chooser logs an interstitial and the screen and shows the guide,
        // while the kitchen stays covered and locked and the cat button stays disabled.
        Assert.True(Play.Logged("ConsoliAds: interstitial") && Play.Logged("GA_Analytics: screen LevelSelection"));
        Assert.True(rooms.Girl.activeSelf && rooms.DialogueScreen.activeSelf);
        Assert.True(rooms.Kitchen.transform.Find("BlackLayer").gameObject.activeSelf);
        Assert.False(rooms.Kitchen.GetComponent<SpriteButton>().enabled || rooms.CatScene.GetComponent<Button>().enabled);
        Assert.False(rooms.Particles.activeSelf || Play.Playing(SoundManager.Instance.CatPuringSound));
        // The purr starts after five seconds and, once stopped, plays again five seconds later.
        Play.Frames(5);
        Assert.True(Play.Playing(SoundManager.Instance.CatPuringSound));
        SoundManager.Instance.StopOneShots(SoundManager.Instance.CatPuringSound);
        Play.Frames(5);
        Assert.True(Play.Playing(SoundManager.Instance.CatPuringSound));

        // The unlocks are set in memory; each visit goes back to the start menu and forward again,
        // so the chooser is opened fresh with these flags.
        GameManager.Instance.KitchenSceneUnlocked = GameManager.Instance.CatSceneUnlocked = GameManager.Instance.CheckParticlesOnLevelSelection = true;
        for (int visit = 0; visit < 2; visit++)
        {
            SoundManager.Instance.StopOneShots(SoundManager.Instance.LevelCompleted);
            Tap<LevelSelection>("BackButton");
            Play.Frames();
            Tap<StartGameScene>("NextStage");
            Play.Frames();
            rooms = Play.Open<LevelSelection>();
            Assert.False(rooms.Girl.activeSelf || rooms.DialogueScreen.activeSelf);
            Assert.False(rooms.Kitchen.transform.Find("BlackLayer").gameObject.activeSelf);
            Assert.True(rooms.Kitchen.GetComponent<SpriteButton>().enabled && rooms.CatScene.GetComponent<Button>().enabled);
            Assert.True(rooms.Dining.transform.Find("BlackLayer").gameObject.activeSelf);
            Assert.False(rooms.Dining.GetComponent<SpriteButton>().enabled);
            Assert.True(rooms.CatScene.GetComponent<TweenScale>().enabled && !rooms.CatScene.GetComponent<TweenScale>().Reversed);
            // The cat dialogue, the particles and the completion sound appear on the first of the
            // two visits only.
            Assert.Equal(visit == 0, rooms.CatDialogue.activeSelf);
            Assert.Equal(visit == 0, rooms.Particles.activeSelf);
            Assert.Equal(visit == 0, Play.Playing(SoundManager.Instance.LevelCompleted));
        }

        // After a restart that keeps PlayerPrefs, the guide stays hidden but the kitchen is locked
        // again.
        Launch(GameState.LevelSelection, restart: true);
        rooms = Play.Open<LevelSelection>();
        Assert.False(rooms.Girl.activeSelf);
        Assert.True(rooms.Kitchen.transform.Find("BlackLayer").gameObject.activeSelf);
    }

    [Fact]
    public void ChoosingARoomOpensItsLevelAndStopsThePurr()
    {
        var choices = new[] { ("OnBathroomSelected", GameState.SceneOne), ("OnKitchenSelected", GameState.SceneTwo),
            ("OnDiningroomSelected", GameState.SceneThree), ("OnBedroomSelected", GameState.SceneFour), ("OnCatSceneSelected", GameState.SceneFive) };
        foreach (var (method, level) in choices)
        {
            Launch(GameState.StartGameScene);
            Tap<StartGameScene>("NextStage");
            // Four seconds is short of the purr's five, and the purr must still be silent after
            // six more seconds inside the chosen room.
            Play.Frames(4);
            Tap<LevelSelection>(method);
            Assert.True(Play.Playing(SoundManager.Instance.LevelClick));
            // Only the bathroom choice stops background track 1.
            Assert.Equal(level == GameState.SceneOne, !Play.Track(1));
            Play.Frames(6);
            Assert.Equal(level, GameManager.Instance.Stack_Peek);
            Assert.False(Play.Playing(SoundManager.Instance.CatPuringSound), method);
        }
        // SceneFive, the last room chosen, leads back to the chooser, and the chooser's back
        // button returns to the start menu; Escape from the chooser also lands on the start menu.
        Tap<SceneFive>("NextStage");
        Play.Frames();
        Tap<LevelSelection>("BackButton");
        Play.Frames();
        Assert.Equal(GameState.StartGameScene, GameManager.Instance.Stack_Peek);
        Tap<StartGameScene>("NextStage");
        Play.Frames();
        Host.PressKey(KeyCode.Escape);
        Assert.Equal(GameState.StartGameScene, GameManager.Instance.Stack_Peek);
        Assert.NotNull(Play.Open<StartGameScene>());
    }

    [Fact]
    public void BackPopsToTheMenuBeneathAsItWasLeft()
    {
        Launch(GameState.LevelSelection);
        LevelSelection rooms = Play.Open<LevelSelection>();
        // The particles are switched on here to show that the chooser keeps its state while it is
        // hidden.
        rooms.Particles.SetActive(true);
        Tap<LevelSelection>("OnKitchenSelected");
        Play.Frames();
        Assert.False(rooms.gameObject.activeSelf);
        Host.PressKey(KeyCode.Escape);
        Assert.Equal(GameState.LevelSelection, GameManager.Instance.Stack_Peek);
        // Stack.ToArray lists entries from the top, so a single entry remains after popping the
        // kitchen, and the kitchen's live instance is gone.
        Assert.Equal(new[] { 1 }, MenuManager.Instance.navigationStack.ToArray());
        Assert.Same(rooms, Play.Open<LevelSelection>());
        Assert.True(rooms.Particles.activeSelf && rooms.Girl.activeSelf);
        Assert.Null(Play.Open<SceneTwo>());

        Tap<LevelSelection>("OnBathroomSelected");
        Play.Frames();
        SceneOne bathroom = Play.Open<SceneOne>();
        // The flush menu is pushed directly on top of the bathroom.
        MenuManager.Instance.PushMenu(GameState.SceneOneFlush);
        Play.Frames();
        Host.PressKey(KeyCode.Escape);
        // Escape from the flush menu leaves four entries on the menu stack, with GameManager
        // reporting SceneOne on top; a new bathroom instance is open and the old one stays
        // inactive.
        Assert.Equal(new[] { 2, 4, 2, 1 }, MenuManager.Instance.navigationStack.ToArray());
        Assert.Equal(GameState.SceneOne, GameManager.Instance.Stack_Peek);
        Assert.NotSame(bathroom, Play.Open<SceneOne>());
        Assert.False(bathroom.gameObject.activeSelf);
    }
}
