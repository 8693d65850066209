/*
 * Tests the cat level. Level builds a bare cat scene with three collars, a collar bar, purchase
 * previews and a wash whose SceneFiveDroppable fields are filled with same-named children,
 * registers it under the cat state and opens it. The facts drive the wash with sponge drags,
 * preview and buy collars by rewarded video, time the cat's sound and animation, and follow the
 * rating prompt. They assert on active objects, logs and PlayerPrefs, and each starts with
 * Play.NewScene; DressingTheCat restarts once to check that a bought collar is remembered.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameManager;

public class CatTests
{
    // The cat level: the cat with collars "Collar1".."3" and tag holders "1".."3", the collar bar,
    // the dialogue's previews, and the wash (its effects, the test point "P", the meter, the sponge).
    static SceneFive Level()
    {
        SceneFive p = Play.Prefab<SceneFive>();
        p.Cat.SetActive(true);
        p.Cat.AddComponent<Animator>().enabled = false;
        foreach (string s in new[] { "1", "2", "3" })
        {
            Play.Child(p.Cat, s);
            Play.Child(p.Cat, "Collar" + s, false);
            Play.Child(Play.Child(p.ItemsBar, s), "Lock");
            Play.Child(p.PurchaseDialogue, "Collar" + s, false);
        }
        var w = Play.Child(p.gameObject, "Wash").AddComponent<SceneFiveDroppable>();
        // Every public field of the wash gets a child of its own name. All of them start active
        // except Bubbles and WaterEffects, which the wash fact expects to switch on later.
        foreach (var f in typeof(SceneFiveDroppable).GetFields()) f.SetValue(w, Play.Child(p.gameObject, f.Name, f.Name != "Bubbles" && f.Name != "WaterEffects"));
        w.ItemBar = p.ItemsBar;
        // After the wash, the pipe's collider is expected off and its tween on.
        w.WaterPipe.AddComponent<BoxCollider2D>();
        w.WaterPipe.AddComponent<TweenPosition>().enabled = false;
        // The meter starts empty, and a drag by anything other than the sponge must leave it at 0.
        w.FillMeterSponge.AddComponent<Image>().fillAmount = 0;
        // The single test point "P" shares the wash's meter, so sponge passes over it fill that
        // meter.
        Play.Child(w.TestPoints, "P").AddComponent<TestPointsDroppableSceneFive>().FillMeterSponge = w.FillMeterSponge;
        // The sponge's scale tween starts off; the wash fact expects it on once the wash starts.
        Play.Child(p.gameObject, "Sponge").AddComponent<TweenScale>().enabled = false;
        Play.Game(GameState.SceneFive, p, Play.Rooms());
        return Play.Open<SceneFive>();
    }

    static SceneFiveDroppable Wash(SceneFive m) => m.transform.Find("Wash").GetComponent<SceneFiveDroppable>();
    static GameObject Sponge(SceneFive m) => m.transform.Find("Sponge").gameObject;

    /// <summary>
    /// 101 sponge drags onto "P", after which WashingTheCat expects the meter's fill to be exactly
    /// 1.
    /// </summary>
    static void FillMeter(SceneFive m)
    {
        for (int i = 0; i < 101; i++) Play.Drag(Sponge(m), Wash(m).TestPoints.transform.Find("P").gameObject);
    }

    static GameObject Item(SceneFive m, string n) => m.ItemsBar.transform.Find(n).gameObject;
    static bool Worn(SceneFive m, string n) => m.Cat.transform.Find("Collar" + n).gameObject.activeSelf;
    static bool Lock(SceneFive m, string n) => Item(m, n).transform.Find("Lock").gameObject.activeSelf;

    [Fact]
    public void WashingTheCat()
    {
        Play.NewScene();
        SceneFive m = Level();
        SceneFiveDroppable w = Wash(m);
        FillMeter(m);
        Assert.Equal(1, w.FillMeterSponge.GetComponent<Image>().fillAmount);
        // With a full meter, the sponge staying on the cat starts the bubbles, hides the test
        // points and starts the sponge tween. Water follows within 2 seconds, and by 7 seconds the
        // bubbles, dirt, water and collar bar are off.
        Play.Drag(Sponge(m), w.gameObject, "OnTriggerStay2D");
        Assert.True(w.Bubbles.activeSelf);
        Assert.False(w.TestPoints.activeSelf);
        Assert.True(Sponge(m).GetComponent<TweenScale>().enabled);
        Play.Frames(2);
        Assert.True(w.WaterEffects.activeSelf);
        Assert.False(w.FillMeterSponge.activeSelf);
        Play.Frames(5);
        Assert.False(w.Bubbles.activeSelf || w.Dirt.activeSelf || w.WaterEffects.activeSelf);
        Assert.False(m.ItemsBar.activeSelf);
        // About a second later the pipe is moved, and the bar, next button and rating prompt
        // appear.
        Play.Frames(1.1f);
        Assert.False(w.WaterPipe.GetComponent<BoxCollider2D>().enabled);
        Assert.True(w.WaterPipe.GetComponent<TweenPosition>().enabled);
        Assert.True(m.ItemsBar.activeSelf && m.NextStageButton.activeSelf && m.RateUs.activeSelf);
        // Accepting the prompt opens the store page, saves RateUs as 1 and closes the prompt.
        // NextStage then stops track 0, clears CatCleaned and leaves LevelSelection on top of the
        // stack.
        m.YesRateUs();
        Assert.True(Play.Logged("Application.OpenURL: https://play.google.com/store/apps/details?id=com.example.tidygame"));
        Assert.Equal(1, PlayerPrefs.GetInt("RateUs"));
        Assert.False(m.RateUs.activeSelf);
        m.NextStage();
        Assert.False(Play.Track(0));
        Assert.False(GameManager.Instance.CatCleaned);
        Assert.Equal(GameState.LevelSelection, GameManager.Instance.Stack_Peek);
    }

    [Fact]
    public void DressingTheCat()
    {
        Play.NewScene();
        SceneFive m = Level();
        // Nothing is bought yet, so hovering a bar item puts that collar on and leaving takes it
        // off again.
        m.CheckingItemOut(Item(m, "1"));
        Assert.True(Worn(m, "1"));
        m.StopCheckingItemOut(Item(m, "1"));
        Assert.False(Worn(m, "1"));
        // A locked item opens the purchase dialogue with only its own collar preview, and NoUnlock
        // closes it.
        m.ShowPurchaseDialogue(Item(m, "1"));
        m.NoUnlock();
        Assert.False(m.PurchaseDialogue.activeSelf);
        m.ShowPurchaseDialogue(Item(m, "2"));
        Transform d = m.PurchaseDialogue.transform;
        Assert.True(m.PurchaseDialogue.activeSelf && d.Find("Collar2").gameObject.activeSelf);
        Assert.False(d.Find("Collar1").gameObject.activeSelf || m.TextForCollar.activeSelf);
        // Without a video, YesUnlock shows the notice for about two seconds. With a video it
        // closes the dialogue, clears the lock, saves CatCollar2 and leaves collar 2 as the only
        // one worn.
        m.YesUnlock();
        Assert.True(m.VideoNotAvailable.activeSelf);
        Play.Frames(2);
        Assert.False(m.VideoNotAvailable.activeSelf);
        ConsoliAds.Instance.LoadRewardedVideo();
        m.YesUnlock();
        Assert.False(m.PurchaseDialogue.activeSelf || Lock(m, "2") || Worn(m, "1") || Worn(m, "3"));
        Assert.True(Worn(m, "2"));
        Assert.Equal(1, PlayerPrefs.GetInt("CatCollar2"));
        // Previewing another collar swaps it in, and leaving restores the bought collar.
        m.CheckingItemOut(Item(m, "3"));
        Assert.True(Worn(m, "3") && !Worn(m, "2"));
        m.StopCheckingItemOut(Item(m, "3"));
        Assert.True(Worn(m, "2") && !Worn(m, "3"));

        // After a restart the saved collar starts unlocked, and choosing it puts it on without a
        // dialogue.
        Play.NewScene(restart: true);
        m = Level();
        Assert.False(Lock(m, "2"));
        Assert.True(Lock(m, "1"));
        m.ShowPurchaseDialogue(Item(m, "2"));
        Assert.False(m.PurchaseDialogue.activeSelf);
        Assert.True(Worn(m, "2"));
    }

    [Fact]
    public void TheCatsAnimationAndSounds()
    {
        Play.NewScene();
        SceneFive m = Level();
        // CatSound plays track 8 and CatSoundStop ends it.
        m.CatSound();
        Assert.True(Play.Track(8));
        m.CatSoundStop();
        Assert.False(Play.Track(8));
        Animator a = m.Cat.GetComponent<Animator>();
        a.enabled = false;
        // Even with Stop called right after Start, the animator stays enabled until some point
        // between 5.9 and 6.0 seconds.
        m.StartCatAnimation();
        m.StopCatAnimation();
        Play.Frames(5.9f);
        Assert.True(a.enabled);
        Play.Frames(0.1f);
        Assert.False(a.enabled);
    }

    // The sponge on the cat waits for a full meter, which only sponge passes fill, and starts the
    // wash once however long it stays.
    [Fact]
    public void TheWashWaitsForAFullMeterAndStartsOnce()
    {
        Play.NewScene();
        SceneFive m = Level();
        SceneFiveDroppable w = Wash(m);
        // An object named "Cloth" adds nothing to the meter.
        Play.Drag(new GameObject("Cloth"), w.TestPoints.transform.Find("P").gameObject);
        Assert.Equal(0, w.FillMeterSponge.GetComponent<Image>().fillAmount);
        // With an empty meter, the sponge on the cat starts no bubbles.
        Play.Drag(Sponge(m), w.gameObject, "OnTriggerStay2D");
        Assert.False(w.Bubbles.activeSelf);
        FillMeter(m);
        Play.Drag(Sponge(m), w.gameObject, "OnTriggerStay2D");
        // After the wash has run its 7 seconds, another stay does not start it again.
        Play.Frames(7);
        Play.Drag(Sponge(m), w.gameObject, "OnTriggerStay2D");
        Assert.False(w.Bubbles.activeSelf);
    }

    // The prompt shows once a clean, NoRateUs closes it unremembered, and a rated game gets none.
    [Fact]
    public void TheRatePromptShowsUntilRated()
    {
        Play.NewScene();
        SceneFive m = Level();
        // Setting CatCleaned brings up the prompt on the next frame.
        GameManager.Instance.CatCleaned = true;
        Play.Frames();
        Assert.True(m.RateUs.activeSelf);
        m.NoRateUs();
        Play.Frames();
        Assert.False(m.RateUs.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("RateUs"));
        // Once RateUs is saved, reopening the cat room through the chooser and cleaning again
        // shows the next button but no prompt.
        PlayerPrefs.SetInt("RateUs", 1);
        m.NextStage();
        Play.Open<LevelSelection>().OnCatSceneSelected();
        Play.Frames();
        m = Play.Open<SceneFive>();
        GameManager.Instance.CatCleaned = true;
        Play.Frames();
        Assert.True(m.NextStageButton.activeSelf);
        Assert.False(m.RateUs.activeSelf);
    }
}
