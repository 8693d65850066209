using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameManager;
using static Play;

public class BathroomTests
{
    static GameManager G => GameManager.Instance;
    static AudioClip Done => SoundManager.Instance.LevelCompleted;
    static void On(params GameObject[] all) => Assert.All(all, g => Assert.True(g.activeSelf, g.name));
    static void Off(params GameObject[] all) => Assert.All(all, g => Assert.False(g.activeSelf, g.name));
    static GameObject Kid(GameObject parent, string name, bool active = true) => Play.Child(parent, name, active);
    static bool Hit(GameObject g) => g.GetComponent<BoxCollider2D>().enabled;
    static float Alpha(GameObject g) => g.GetComponent<Image>().color.a;
    static void PlaysOnce(AudioClip clip)
    {
        Assert.True(Play.Playing(clip));
        SoundManager.Instance.StopOneShots(clip);
        Play.Frames();
        Assert.False(Play.Playing(clip));
    }
    static bool Moving(GameObject g) => g.GetComponent<TweenPosition>().enabled;
    static void Tools(Component menu, params string[] names)
    {
        GameObject tools = Kid(menu.gameObject, "Tools");
        foreach (string name in names)
        {
            GameObject g = Kid(tools, name);
            g.AddComponent<Animator>();
            g.AddComponent<BoxCollider2D>().enabled = false;
        }
    }
    static SceneOne Open(params BaseMenu[] more)
    {
        Play.NewScene();
        Play.Game(GameState.SceneOne, more.Prepend(Room()).ToArray());
        return Play.Open<SceneOne>();
    }
    static T Target<T>(GameObject g) where T : MonoBehaviour
    {
        g.SetActive(true);
        g.AddComponent<BoxCollider2D>();
        g.AddComponent<Image>();
        return g.AddComponent<T>();
    }

    static SceneOne Room()
    {
        SceneOne s = Play.Prefab<SceneOne>();
        foreach (GameObject g in new[] { s.MissplacedObjects, s.Garbage, s.HintOne, s.LevelLogic, s.DirtyFlush }) g.SetActive(true);
        foreach (GameObject g in new[] { s.HintOne, s.HintTwo, s.HintThree }) Kid(g, "Text", false);
        Kid(s.LevelLogic, "ObjectsDone", false);
        GameObject slots = Kid(s.gameObject, "Slots"), bins = Kid(s.gameObject, "Bins");
        for (int i = 0; i < 9; i++)
        {
            GameObject item = Kid(i < 7 ? s.MissplacedObjects : s.Garbage, "Item" + i);
            item.AddComponent<ToolController>();
            Kid(item, "HintChild", false);
            if (i < 7) Target<SceneOneCorrectDroppable>(Kid(slots, "Item" + i)).GetComponent<Image>().color = new Color(1, 1, 1, 0);
        }
        foreach (GameObject g in new[] { Kid(bins, "DustBin"), s.WaterPuddleOne, s.WaterPuddleTwo })
        {
            SceneOneDustbinDroppable d = Target<SceneOneDustbinDroppable>(g);
            (d.Broom, d.Particles) = (s.Broom, s.Particles2);
            g.AddComponent<TweenScale>().enabled = false;
            Kid(g, "HintChild", false);
        }
        s.Broom.transform.parent = Kid(s.gameObject, "Tools").transform;
        return s;
    }

    static SceneOneBathtub Tub()
    {
        SceneOneBathtub t = Play.Prefab<SceneOneBathtub>();
        GameObject r = t.gameObject;
        Tools(t, "Brush", "CleanerLiquid", "WashingFoam");
        Target<SceneOneBathtubDroppable>(Kid(r, "OuterLiquidStains")).OuterDirt = Kid(r, "OuterDirt");
        Target<SceneOneBathtubDroppable>(t.CleaningLiquid).GetComponent<Image>().color = new Color(1, 1, 1, 0);
        Target<SceneOneBathtubDroppable>(Kid(Kid(r, "Tub"), "InnerDirt")).Shower = t.Shower;
        for (int i = 0; i < 10; i++) Kid(t.Bubbles, "Bubble").AddComponent<TweenScale>();
        t.Shower.SetActive(true);
        t.Shower.AddComponent<TweenPosition>().enabled = false;
        Kid(t.Shower, "ParticleSystem");
        return t;
    }

    static SceneOneFlush Toilet()
    {
        SceneOneFlush f = Play.Prefab<SceneOneFlush>();
        Tools(f, "Sponge", "GermCleaner", "CleanerLiquid");
        GameObject r = f.gameObject, germs = Kid(r, "Germs");
        foreach (GameObject g in new[] { f.LidStains, Kid(germs, "Germ"), Kid(germs, "Germ"), Kid(r, "LiquidStains") }) Target<SceneOneFlushDroppable>(g);
        foreach (GameObject g in new[] { f.Shower, f.FlushButton, f.DirtyWater }) g.SetActive(true);
        f.Shower.AddComponent<TweenPosition>().enabled = false;
        f.FlushButton.AddComponent<Animator>();
        f.gameObject.AddComponent<TweenScale>().enabled = false;
        return f;
    }

    [Fact]
    public void TidyingTheBathroomMakesTheTubGlowOnce()
    {
        On(Open().DialogueCanvas);
        Play.NewScene(restart: true);
        Play.Game(GameState.SceneOne, Room());
        SceneOne s = Play.Open<SceneOne>();
        Off(s.DialogueCanvas, s.LevelLogic);
        On(s.ObjectiveCanvas);
        s.Instructions();
        On(s.LevelLogic);
        GameObject[] items = Kids(s.MissplacedObjects, 7), slots = Kids(At(s, "Slots"), 7);
        Play.Drag(items[0], slots[1]);
        On(items[0]);
        Assert.True(Hit(slots[1]) && G.TotalObjectsInSceneOne == 7);
        for (int i = 0; i < 7; i++) Play.Drag(items[i], slots[i]);
        Off(items);
        Assert.All(slots, g => Assert.True(Alpha(g) >= 1 && !Hit(g)));
        Assert.Equal(0, G.TotalObjectsInSceneOne);
        GameObject[] trash = Kids(s.Garbage, 2);
        GameObject bin = At(s, "Bins/DustBin");
        Play.Drag(trash[0], bin);
        Play.Drag(trash[1], bin);
        On(trash[1]);
        Play.Frames(0.5f);
        On(bin);
        Play.Drag(trash[1], bin);
        Off(trash);
        Play.Frames(0.5f);
        Off(bin);
        On(s.Broom, s.Particles2);
        foreach (GameObject puddle in new[] { s.WaterPuddleOne, s.WaterPuddleTwo })
        {
            Play.Drag(s.Broom, puddle);
            Assert.True(puddle.GetComponent<TweenScale>().enabled && !Hit(puddle));
        }
        SoundManager.Instance.StopOneShots(Done);
        Play.Frames();
        On(s.BathtubGlow, s.Particles, s.TextOnTub);
        Off(s.Broom);
        PlaysOnce(Done);
    }

    [Fact]
    public void HintsFollowTheOrderAndCloseAfter2s()
    {
        SceneOne s = Open();
        void Hint(System.Action tap, GameObject hint, GameObject[] lit)
        {
            lit = lit.Select(g => At(g.transform, "HintChild")).Append(At(hint.transform, "Text")).ToArray();
            tap();
            On(lit);
            Play.Frames(2);
            Off(lit);
        }
        Hint(s.HintOneFunction, s.HintOne, Kids(s.MissplacedObjects, 7));
        G.TotalObjectsInSceneOne = 0;
        Play.Frames();
        On(s.HintTwo, s.LevelLogic.transform.GetChild(0).gameObject, s.Particles1);
        Off(s.HintOne, s.HintThree);
        Hint(s.HintTwoFunction, s.HintTwo, Kids(s.Garbage, 2));
        G.GarbageCount = 0;
        Play.Frames();
        On(s.HintThree);
        Off(s.HintOne, s.HintTwo);
        Hint(s.HintThreeFunction, s.HintThree, new[] { s.WaterPuddleOne, s.WaterPuddleTwo });
    }

    [Fact]
    public void CleaningTheTubLeavesTheToiletGlowing()
    {
        SceneOne room = Open(Tub());
        room.BathtubScene();
        Play.Frames();
        var t = Play.Open<SceneOneBathtub>();
        GameObject help = t.InstructionsForBathTub;
        On(help);
        help.SetActive(false);
        t.OnClickBathtubInstruction();
        On(help);
        GameObject foam = At(t, "Tools/WashingFoam"), liquid = At(t, "Tools/CleanerLiquid"), stains = At(t, "OuterLiquidStains"), dirt = At(t, "Tub/InnerDirt");
        Play.Drag(foam, dirt);
        Off(t.Bubbles);
        Play.Drag(At(t, "Tools/Brush"), stains);
        Play.Frames(4);
        Assert.True(Alpha(stains) <= 0 && Hit(liquid));
        On(t.LiquidText);
        t.OnClickLiquid();
        Off(t.LiquidText, At(t, "OuterDirt"));
        Play.Drag(liquid, t.CleaningLiquid);
        Play.Frames(2);
        Assert.True(Alpha(t.CleaningLiquid) >= 1 && Hit(foam));
        On(t.FoamText);
        Play.Drag(foam, dirt);
        On(t.Bubbles);
        Play.Frames(3);
        Assert.True(Moving(t.Shower));
        Play.Frames(0.5f);
        Off(dirt);
        t.StopTheShower();
        Play.Frames(4);
        Assert.All(t.Bubbles.GetComponentsInChildren<TweenScale>(), b => Assert.True(b.Reversed));
        Play.Frames(2);
        Off(t.Bubbles, t.CleaningLiquid, At(t.Shower.transform, "ParticleSystem"));
        On(t.Particles, t.NextStageButton);
        t.NextStage();
        Play.Frames();
        Assert.Same(room, Play.Open<SceneOne>());
        On(room.CleanBathtub, room.FlushGlow, room.TextOnFlush);
    }

    [Fact]
    public void TheToiletFlushesOnlyAfterTheShower()
    {
        SceneOne room = Open(Toilet());
        room.FlushScene();
        Play.Frames();
        var f = Play.Open<SceneOneFlush>();
        GameObject stains = At(f, "LiquidStains");
        Play.Drag(At(f, "Tools/GermCleaner"), At(f, "Germs/Germ"));
        Play.Frames(3.1f);
        Off(At(f, "Germs"));
        On(f.LiquidText);
        Play.Drag(At(f, "Tools/CleanerLiquid"), stains);
        Play.Frames(3.1f);
        Off(stains);
        On(f.LiquidCleaner, f.FoamText);
        Play.Drag(At(f, "Tools/Sponge"), f.LidStains);
        Play.Frames(3);
        On(f.Bubbles);
        Assert.False(Moving(f.Shower));
        Play.Frames();
        Assert.True(Moving(f.Shower));
        AudioClip flush = SoundManager.Instance.FlushSound;
        f.FlushButtonClick();
        PlaysOnce(flush);
        On(f.DirtyWater);
        f.ClickToDoShowerBuisness();
        Play.Frames(4);
        Off(f.Shower, f.Bubbles, f.LiquidCleaner, f.LidStains);
        Assert.True(f.GetComponent<TweenScale>().enabled);
        f.FlushButtonClick();
        On(f.CleanWater);
        Off(f.DirtyWater);
        Assert.True(Play.Playing(flush));
        Play.Frames(1.2f);
        On(f.Particles, f.NextStageButton);
        f.NextStage();
        Assert.Same(room, Play.Open<SceneOne>());
    }

    [Fact]
    public void BothStagesDoneCongratulateOnceAndUnlockTheKitchen()
    {
        SceneOne s = Open(Tub(), Toilet(), Play.Rooms());
        s.BathtubScene();
        Play.Open<SceneOneBathtub>().NextStage();
        s.FlushScene();
        Play.Open<SceneOneFlush>().NextStage();
        Play.Frames();
        On(s.CleanFlush, s.NextStageButton, s.CongratulationsWindow);
        Off(s.DirtyFlush);
        PlaysOnce(Done);
        G.GarbageCount = G.TotalObjectsInSceneOne = G.SceneOneWaterPuddles = 0;
        s.NextStage();
        Play.Frames();
        Assert.Equal((2, 7, 2), (G.GarbageCount, G.TotalObjectsInSceneOne, G.SceneOneWaterPuddles));
        Assert.False(G.BathtubSceneDone || G.FlushSceneDone);
        var r = Play.Open<LevelSelection>();
        Off(At(r.Kitchen.transform, "BlackLayer"));
        On(r.Particles);
        Assert.True(Play.Playing(Done) && r.Kitchen.GetComponent<SpriteButton>().enabled);
    }
}
