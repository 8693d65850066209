/*
 * Drives the kitchen level and its dish-washing stage through the host in Play. Kitchen and
 * Washing build the two menu prefabs with the child objects the scripts look up, recording each
 * one by name in objects. Open then starts a game on the kitchen with those prefabs and the room
 * chooser. Wire either copies a prefab's GameObject fields into objects or fills a new script's
 * fields from it, so a script must be wired after the objects it names have been added. Tests act
 * through drags, direct calls and frames, and read active flags, counters and playing tracks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameManager;

public class KitchenTests
{
    /// <summary>
    /// Rebuilt by Open for each game; a later Add of the same name replaces the entry, so Wire
    /// hands out the newest object of that name.
    /// </summary>
    static Dictionary<string, GameObject> objects;
    static GameManager G => GameManager.Instance;

    static GameObject Add(GameObject p, string n, bool a = true) => objects[n] = Play.Child(p, n, a);
    static GameObject Find(string n) => GameObject.Find(n);
    static GameObject Kid(GameObject p, int i) => p.transform.GetChild(i).gameObject;
    static bool On(params GameObject[] g) => g.All(x => x.activeSelf);
    /// <summary>
    /// Utensil 5 is never the one chosen in these tests, so a disabled button on it shows that the
    /// other utensils were locked.
    /// </summary>
    static bool Locked(SceneTwoDishWashing w) => !Kid(w.DirtyUtensils, 5).GetComponent<Button>().enabled;

    // Keeps the menu prefab's objects or points T's GameObject fields to them, by name.
    static T Wire<T>(T script, bool keep = false)
    {
        foreach (var f in typeof(T).GetFields().Where(f => f.FieldType == typeof(GameObject)))
            if (keep) objects[f.Name] = (GameObject)f.GetValue(script); else f.SetValue(script, objects[f.Name]);
        return script;
    }

    static SceneTwo Kitchen()
    {
        SceneTwo s = Wire(Play.Prefab<SceneTwo>(), true);
        // Each hint gets an inactive Text as child 0, which the hint test expects its button to
        // show.
        foreach (var h in new[] { s.HintOne, s.HintTwo, s.HintThree, s.HintFour }) Add(h, "Text", false);
        // Play.Prefab leaves field children inactive, so the groups the level starts with are
        // switched on here.
        foreach (var a in new[] { s.HintOne, s.Sink, s.Garbage, s.CupboardItems, s.Crockery }) a.SetActive(true);
        for (int i = 0; i < 8; i++)
        {
            // Bag i sits at Garbage index i with an inactive HintChild at child 0, and one Dustbin
            // target is made for each bag.
            Add(Add(s.Garbage, "Bag" + i), "HintChild", false);
            Wire(Add(s.gameObject, "Dustbin").AddComponent<SceneTwoDroppable>());
        }
        // Two cups and two plates, each with a HintChild, to match the two cup slots and the two
        // drops on Front.
        foreach (int i in new[] { 1, 2 })
        {
            Add(Add(s.CupboardItems, "TeaCup" + i), "HintChild", false);
            Add(Add(s.Crockery, "Plate" + i), "HintChild", false);
        }
        foreach (string n in new[] { "Cup3", "Cup4", "Front", "FridgeStain", "DoorStain" })
            Wire(Add(s.gameObject, n).AddComponent<SceneTwoDroppable>()).gameObject.AddComponent<Image>();
        return s;
    }

    static SceneTwoDishWashing Washing()
    {
        SceneTwoDishWashing w = Wire(Play.Prefab<SceneTwoDishWashing>(), true);
        GameObject g = w.gameObject, cam = Add(g, "Cam");
        w.Test.AddComponent<Canvas>();
        // The camera gets a disabled shake tween and a position off the origin, so HarlemShake and
        // StopHarlemShake both have visible effects to check.
        w.Cam = cam.AddComponent<Camera>();
        cam.AddComponent<TweenPosition>().enabled = false;
        cam.transform.position = new Vector3(1, 2, -10);
        foreach (string n in new[] { "Hankerchief", "IconSponge", "IconCloth", "ITemText", "TextForHankerCheif", "Sponge" }) Add(g, n);
        objects["Sponge"].AddComponent<BoxCollider2D>();
        // Both meters start empty, and the cloth bar starts inactive, so only the sponge bar shows
        // at first.
        Add(Add(g, "SpongeBar"), "FillMeterSponge").AddComponent<Image>().fillAmount = 0;
        Add(Add(g, "ClothBar", false), "FillMeterCloth").AddComponent<Image>().fillAmount = 0;
        Wire(Add(w.TestPoints, "Point").AddComponent<TestDroppable>());
        w.DirtyUtensils.SetActive(true);
        w.InFrontDirtyUtensils.SetActive(true);
        // Six utensil buttons, each with an inactive front copy holding Bubble1, Bubble2 and Dirt
        // at children 0 to 2, which the cloth test reads by index.
        for (int i = 0; i < 6; i++)
        {
            Add(w.DirtyUtensils, "U" + i).AddComponent<Button>();
            GameObject f = Add(w.InFrontDirtyUtensils, "U" + i, false);
            Add(f, "Bubble1", false); Add(f, "Bubble2", false); Add(f, "Dirt");
            Wire(f.AddComponent<SceneTwoDishWashingDroppable>());
            f.AddComponent<TweenPosition>();
        }
        return w;
    }

    static SceneTwo Open(bool restart = false)
    {
        // A restart keeps PlayerPrefs, so one-time dialogue and prompts stay as already seen.
        Play.NewScene(restart);
        objects = new();
        Play.Game(GameState.SceneTwo, Kitchen(), Washing(), Play.Rooms());
        return Play.Open<SceneTwo>();
    }

    static SceneTwoDishWashing Sink(SceneTwo s)
    {
        s.SinkStage();
        Play.Frames();
        return Play.Open<SceneTwoDishWashing>();
    }

    // n passes over the test points, then the tool on the utensil in front, if given.
    static void Pass(SceneTwoDishWashing w, string tool, int n, GameObject front = null)
    {
        // Each drag fires OnTriggerEnter2D on point 0, while the closing drag onto the front copy
        // sends OnTriggerStay2D.
        for (int i = 0; i < n; i++) Play.Drag(Find(tool), Kid(w.TestPoints, 0));
        if (front != null) Play.Drag(Find(tool), front, "OnTriggerStay2D");
    }

    [Fact]
    public void TidyingTheKitchenLightsTheSink()
    {
        SceneTwo s = Open();
        Assert.True(On(s.ObjectiveWindow) && Play.Track(0));
        for (int i = 0; i < 8; i++) Play.Drag(Kid(s.Garbage, i), Find("Dustbin"));
        Play.Frames();
        Assert.True(Find("Dustbin") == null && On(s.HintTwo) && !On(s.HintOne));
        // A cup dropped on the wrong slot stays where it is and is not counted.
        Play.Drag(Find("TeaCup1"), Find("Cup4"));
        Assert.True(Find("TeaCup1") != null && G.SceneTwoCupsPlaced == 0);
        Play.Drag(Find("TeaCup1"), Find("Cup3"));
        Play.Drag(Find("TeaCup2"), Find("Cup4"));
        Play.Frames();
        Assert.True(On(s.HintThree) && !On(s.HintTwo) && !On(s.Hankerchief));
        Play.Drag(Find("Plate1"), Find("Front"));
        Play.Drag(Find("Plate2"), Find("Front"));
        Play.Frames();
        Assert.True(On(s.HintFour, s.Hankerchief) && !On(s.HintThree));
        // With one stain still left, the sink stays unhighlighted even though the door stain is
        // gone.
        Play.Drag(s.Hankerchief, Find("DoorStain"));
        Play.Frames();
        Assert.False(On(s.SinkHighlight) || Find("DoorStain") != null);
        // Particles and the completion sound are reset first, so the next check shows that the
        // last stain is what triggers them.
        s.Particles.SetActive(false);
        SoundManager.Instance.StopOneShots(SoundManager.Instance.LevelCompleted);
        Play.Drag(s.Hankerchief, Find("FridgeStain"));
        Assert.True(On(s.Particles) && Play.Playing(SoundManager.Instance.LevelCompleted));
        Play.Frames();
        Assert.True(On(s.SinkHighlight, s.SinkText) && !On(s.Hankerchief) && !On(s.Sink));
        Assert.NotNull(Sink(s));
    }

    [Fact]
    public void EachHintButtonLightsItsItemsFor1_5Seconds()
    {
        SceneTwo s = Open();
        // The hint's Text and the HintChild of the first n items of p.
        GameObject[] Lit(GameObject h, GameObject p, int n) => Enumerable.Range(0, n).Select(i => Kid(Kid(p, i), 0)).Append(Kid(h, 0)).ToArray();
        foreach (var (tap, lit) in new (Action, GameObject[])[] {
            (s.HintOneFunction, Lit(s.HintOne, s.Garbage, 8)), (s.HintTwoFunction, Lit(s.HintTwo, s.CupboardItems, 2)),
            (s.HintThreeFunction, Lit(s.HintThree, s.Crockery, 2)), (s.HintFourFunction, new[] { s.FridgeHint, s.KitchenCounterHint, Kid(s.HintFour, 0) }) })
        {
            tap();
            // The lit items must still be on at 1.4 s and all off 0.1 s later, which bounds the
            // hint to about 1.5 seconds.
            Play.Frames(1.4f);
            Assert.True(On(lit));
            Play.Frames(0.1f);
            Assert.DoesNotContain(lit, x => x.activeSelf);
        }
    }

    [Fact]
    public void WashingFourUtensilsReturnsToTheKitchen()
    {
        SceneTwo s = Open();
        var w = Sink(s);
        Assert.True(On(w.DialogueCanvas) && Play.Track(3));
        var shake = w.Cam.GetComponent<TweenPosition>();
        var canvas = w.Test.GetComponent<Canvas>();
        // Stopping the shake reverses both changes and moves the camera from the (1, 2, -10) set
        // in Washing to (0, 0, -10).
        w.HarlemShake();
        Assert.True(shake.enabled && canvas.renderMode == RenderMode.WorldSpace);
        w.StopHarlemShake();
        Assert.True(!shake.enabled && canvas.renderMode == RenderMode.ScreenSpaceCamera);
        Assert.Equal(new Vector3(0, 0, -10), w.Cam.transform.position);
        for (int i = 0; i < 4; i++)
        {
            GameObject front = Kid(w.InFrontDirtyUtensils, i);
            w.DisableOtherUtensils(Kid(w.DirtyUtensils, i));
            Assert.True(Locked(w) && On(front));
            // 101 sponge passes and then 101 cloth passes, each set closed by a stay on the front
            // copy, finish utensil i; the next-stage button and the particles appear only after
            // the fourth.
            Pass(w, "Sponge", 101, front);
            Pass(w, "Hankerchief", 101, front);
            Play.Frames();
            Assert.Equal(i == 3, On(w.NextStageButton, w.Particles));
        }
        w.NextStage();
        Play.Frames();
        Assert.Same(s, Play.Open<SceneTwo>());
        // On a second visit to the sink, the dialogue and track 3 are not shown again.
        Assert.False(Play.Track(3) || On(Sink(s).DialogueCanvas));
    }

    [Fact]
    public void TheClothCountsAfterTheSpongeAndTheScrubSoundFollowsTheTool()
    {
        var w = Sink(Open());
        GameObject front = Kid(w.InFrontDirtyUtensils, 2);
        Image sponge = Find("FillMeterSponge").GetComponent<Image>();
        w.DisableOtherUtensils(Kid(w.DirtyUtensils, 2));
        w.ScrapSound(Find("Sponge"));
        Assert.True(Play.Track(6) && !On(w.TextForFoam));
        // A cloth pass made before sponging adds nothing, and one sponge pass fills the meter by
        // 0.01, leaving the bubbles hidden and IsSponged false.
        Pass(w, "Hankerchief", 1);
        Pass(w, "Sponge", 1, front);
        w.ScrapSoundOFF(Find("Sponge"));
        Assert.Equal(0.01f, sponge.fillAmount);
        Assert.False(On(Kid(front, 0)) || G.IsSponged || Play.Track(6) || On(w.TextForTowel));
        // After 100 more passes the sponge is done: the bubbles and towel text show, the sponge
        // bar is gone, the cloth meter is empty and the sponge collider is off.
        Pass(w, "Sponge", 100, front);
        w.ScrapSoundOFF(Find("Sponge"));
        Assert.True(On(Kid(front, 0), w.TextForTowel) && Find("FillMeterSponge") == null && Find("FillMeterCloth").GetComponent<Image>().fillAmount == 0);
        Assert.False(Find("Sponge").GetComponent<BoxCollider2D>().enabled);
        w.ScrapSound(Find("Hankerchief"));
        Assert.True(Play.Track(6) && !On(w.TextForTowel));
        // After 100 cloth passes and a stay the count is still 0; one more pass and stay finishes
        // the utensil.
        Pass(w, "Hankerchief", 100, front);
        Assert.Equal(0, G.TotalObjectsInSceneDishWash);
        Pass(w, "Hankerchief", 1, front);
        Assert.Equal(1, G.TotalObjectsInSceneDishWash);
        // Finishing a utensil resets the stage for the next one, including bringing the sponge bar
        // back with the same Image emptied.
        Assert.False(On(Kid(front, 0)) || On(Kid(front, 2)) || On(w.TestPoints) || G.IsSponged || Locked(w) || Find("FillMeterCloth") != null);
        Assert.True(Find("Sponge").GetComponent<BoxCollider2D>().enabled && Find("FillMeterSponge") != null && sponge.fillAmount == 0);
        w.ScrapSoundOFF(Find("Hankerchief"));
        Assert.False(Play.Track(6));
    }

    [Fact]
    public void TheKitchensEndAsksForARatingAndOpensTheDiningRoom()
    {
        SceneTwo s = Open();
        Sink(s).NextStage();
        Play.Frames();
        Assert.True(On(s.CongratulationsWindow, s.NextStageButton) && !On(s.RateUs) && Play.Playing(SoundManager.Instance.LevelCompleted));
        // The rating prompt shows only after two seconds of frames.
        Play.Frames(2);
        Assert.True(On(s.RateUs));
        s.YesRateUs();
        Assert.True(!On(s.RateUs) && Play.Logged("OpenURL: https://play.google.com/store/apps/details?id=com.fun.messy.house"));
        // Setting the counters to nonzero values shows that NextStage clears all four before the
        // dining room is unlocked.
        G.SceneTwoCrockeryPlaced = G.SceneTwoCupsPlaced = G.ItemsForHankerchief = G.StainsRemoved = 1;
        s.NextStage();
        Play.Frames();
        Assert.Equal(0, G.SceneTwoCrockeryPlaced + G.SceneTwoCupsPlaced + G.ItemsForHankerchief + G.StainsRemoved);
        var dining = Play.Open<LevelSelection>().Dining;
        Assert.True(!On(Kid(dining, 0)) && dining.GetComponent<SpriteButton>().enabled);

        // After a restart that keeps PlayerPrefs, neither the sink dialogue nor the rating prompt
        // comes back.
        s = Open(restart: true);
        var w = Sink(s);
        Assert.False(On(w.DialogueCanvas));
        w.NextStage();
        Play.Frames(2.1f);
        Assert.True(On(s.CongratulationsWindow) && !On(s.RateUs));
    }
}
