/*
 * Tests the bedroom level by building a bare room, tent screen and pouch screen from prefabs,
 * registering them under the bedroom state, and then calling the screens' public handlers. The
 * facts assert on which objects are active, what is logged, which track or clip plays, and what
 * PlayerPrefs holds. Room, TentScene and PouchScene only shape the hierarchy, so their child names
 * and counts must match the paths the facts look up. Each fact calls Play.NewScene, sets any saved
 * unlocks, calls Game, and only then opens a screen.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameManager;
using static Play;

public class BedroomTests
{
    /// <summary>
    /// Shortcut to the shared sound manager, used to check whether the level-complete clip is
    /// playing.
    /// </summary>
    static SoundManager Sound => SoundManager.Instance;
    /// <summary>
    /// The eight minor items in one fixed order. The first fact passes each one to
    /// MinorItemsCompletion and later reads each one's HintChild, so any item added here also needs
    /// a HintChild in Room.
    /// </summary>
    static GameObject[] Items(SceneFour r) => new[] { r.PlantFallen, r.Lamp, r.Clock, r.Robot, r.PlantPot, r.Picture, r.Pillow, r.Drum };
    /// <summary>
    /// True when the pouch copy of a bar item is shown. The item is a path under AllPouchItems such
    /// as "Pencils/3", and PouchScene creates these copies hidden.
    /// </summary>
    static bool In(SceneFourPencil p, string item) => At(p.AllPouchItems, item).activeSelf;
    /// <summary>
    /// Name of the sprite on the tent's "Current" image. TentScene starts it as "Plain", and the
    /// tent fact compares it to "ColourN" to see which swatch is shown.
    /// </summary>
    static string Tent(SceneFourTent t) => At(t.TentColors, "Current").GetComponent<Image>().sprite.name;

    // The 8 items under AllHints, 4 wall marks, 4 books (each with a HintChild), the bag's flash, the tent.
    static SceneFour Room()
    {
        SceneFour r = Play.Prefab<SceneFour>();
        foreach (GameObject item in Items(r))
        {
            // Each item goes under AllHints with an inactive HintChild, which the first fact
            // expects the hint functions to switch on for a while.
            item.transform.parent = r.AllHints.transform;
            Play.Child(item, "HintChild", false);
        }
        // Four marks and four books, matching the four cloth drags and four book drags in the
        // first fact.
        for (int i = 0; i < 4; i++)
        {
            Play.Child(Play.Child(r.WallMarks, "Mark"), "HintChild", false);
            Play.Child(Play.Child(r.Books, "Book"), "HintChild", false);
        }
        // The marks and the bag get a droppable. The first fact expects no droppable left under
        // WallMarks once the cloth has wiped all four marks.
        foreach (GameObject g in Kids(r.WallMarks, 4).Append(r.Bag)) g.AddComponent<SceneFourDroppable>();
        // These start active because the facts assert on them switching off.
        foreach (GameObject g in new[] { r.WallMarks, r.Books, r.Bag, r.HintOne }) g.SetActive(true);
        foreach (GameObject hint in new[] { r.HintOne, r.HintTwo, r.HintThree }) Play.Child(hint, "Text", false);
        // The bag's flash, which the first fact expects to be on for less than half a second after
        // each book drop.
        Play.Child(r.gameObject, "BagHighlighted", false);
        // TentHighlight sits under a "Tent" Image, and the tent fact reads the chosen colour's
        // sprite name from that parent.
        r.TentHighlight.transform.parent = Play.Child(r.gameObject, "Tent").AddComponent<Image>().transform;
        return r;
    }

    // Swatches "1" to "3" with locks; their colours in TentColors (and "Current") and AllColors.
    static SceneFourTent TentScene()
    {
        SceneFourTent t = Play.Prefab<SceneFourTent>();
        t.TentColors.SetActive(true);
        // The preview returns to "Plain" when nothing has been bought.
        Play.Child(t.TentColors, "Current").AddComponent<Image>().sprite = new Sprite { name = "Plain" };
        // ListOfTents[i - 1] holds swatch "i", and each swatch starts with an active Lock.
        t.ListOfTents = new GameObject[3];
        for (int i = 1; i <= 3; i++)
        {
            Play.Child(t.TentColors, "" + i).AddComponent<Image>().sprite = new Sprite { name = "Colour" + i };
            Play.Child(t.AllColors, "" + i);
            Play.Child(t.ListOfTents[i - 1] = Play.Child(t.gameObject, "" + i), "Lock");
        }
        return t;
    }

    // Bars of n slots, then items "1" to n (locked but "1"), n = 5, 5, 4; previews; hidden pouch items.
    static SceneFourPencil PouchScene()
    {
        SceneFourPencil p = Play.Prefab<SceneFourPencil>();
        // Bar b, its preview group views[b] and its pouch group line up by index.
        GameObject[] bars = { p.FirstBar, p.SecondBar, p.ThirdBar }, views = { p.Sharpners, p.Erasers, p.Pencils };
        // n is the bar size. b = 0 runs with 5; ++b makes 1, which is below 2, so 5 again; then 2
        // gives 4; then b reaches 3 and the loop ends.
        for (int b = 0, n = 5; b < 3; n = ++b < 2 ? 5 : 4)
        {
            // The pouch group takes the preview group's name, so In(p, "Pencils/3") refers to the
            // third bar's item "3".
            GameObject pouch = Play.Child(p.AllPouchItems, views[b].name);
            for (int i = 0; i < n; i++) Play.Child(bars[b], "Slot");
            for (int i = 1; i <= n; i++)
            {
                // Only item "1" of each bar starts with an inactive Lock; every higher item starts
                // locked.
                Play.Child(Play.Child(bars[b], "" + i), "Lock", i > 1);
                Play.Child(views[b], "" + i);
                // The facts expect a pouch copy to be shown only after a pick that is free, saved
                // or paid for.
                Play.Child(pouch, "" + i, false);
            }
        }
        return p;
    }

    /// <summary>
    /// Registers the three bedroom screens and the room chooser under the bedroom state. Saved
    /// unlocks are set before this call so the screens start with them.
    /// </summary>
    static void Game() => Play.Game(GameState.SceneFour, Room(), TentScene(), PouchScene(), Play.Rooms());

    [Fact]
    public void TidyingTheRoomBringsTheClothThenTheBagThenTheTent()
    {
        Play.NewScene();
        Game();
        SceneFour r = Play.Open<SceneFour>();
        // Opening the room shows the objective, logs the screen and plays track 0.
        Assert.True(r.ObjectiveWindow.activeSelf && Play.Logged("GA_Analytics: screen LevelFour") && Play.Track(0));
        // Completing all eight items brings out the cloth and the second hint, plays the
        // level-complete sound, and hides the first hint.
        foreach (GameObject item in Items(r)) r.MinorItemsCompletion(item);
        Play.Frames();
        Assert.True(r.Cloth.activeSelf && r.Particles1.activeSelf && r.HintTwo.activeSelf && Play.Playing(Sound.LevelCompleted));
        Assert.False(r.HintOne.activeSelf || r.BagArrow.activeSelf);
        // The cloth must stay out until the fourth mark is wiped.
        foreach (GameObject mark in Kids(r.WallMarks, 4))
        {
            Assert.True(r.Cloth.activeSelf);
            Play.Drag(r.Cloth, mark);
        }
        Play.Frames();
        Assert.False(r.Cloth.activeSelf || r.HintTwo.activeSelf || r.WallMarks.GetComponentsInChildren<SceneFourDroppable>().Any());
        Assert.True(r.Particles2.activeSelf && r.HintThree.activeSelf && r.BagArrow.activeSelf);
        GameObject flash = At(r.gameObject, "BagHighlighted");
        // Each book dropped in the bag flashes the bag and hides the book. The flash is gone after
        // 0.5 seconds, and the tent highlight appears only after the last book.
        foreach (GameObject book in Kids(r.Books, 4))
        {
            Assert.False(r.TentHighlight.activeSelf);
            Play.Drag(book, r.Bag);
            Assert.True(flash.activeSelf && !book.activeSelf);
            Play.Frames(0.5f);
            Assert.False(flash.activeSelf);
        }
        Assert.True(r.TentHighlight.activeSelf && r.Particles3.activeSelf && r.TextForTent.activeSelf);
        Assert.False(r.BagArrow.activeSelf);

        // The three hint functions together light every HintChild and each hint's Text. These are
        // still on at 1.9 seconds and off by 2.0, so the lit span ends between the two.
        r.HintOneFunction();
        r.HintTwoFunction();
        r.HintThreeFunction();
        GameObject[] lit = Items(r).Concat(Kids(r.WallMarks, 4)).Concat(Kids(r.Books, 4)).Select(g => At(g, "HintChild"))
            .Concat(new[] { r.HintOne, r.HintTwo, r.HintThree }.Select(h => At(h, "Text"))).ToArray();
        Play.Frames(1.9f);
        Assert.All(lit, g => Assert.True(g.activeSelf));
        Play.Frames(0.1f);
        Assert.All(lit, g => Assert.False(g.activeSelf));
    }

    [Fact]
    public void ColouringTheTentPreviewsUnlocksByVideoAndShowsTheColourInTheRoom()
    {
        Play.NewScene();
        // A saved Tent3 makes swatch 3 start unlocked.
        PlayerPrefs.SetInt("Tent3", 1);
        Game();
        Play.Open<SceneFour>().TentStageButton();
        Play.Frames();
        SceneFourTent t = Play.Open<SceneFourTent>();
        GameObject[] s = t.ListOfTents;
        Assert.True(Play.Logged("GA_Analytics: screen TentScene") && At(s[0], "Lock").activeSelf);
        Assert.False(At(s[2], "Lock").activeSelf);
        // Hovering a swatch previews its colour. Leaving restores the last bought colour, which
        // here is still "Plain".
        t.ShowTentColors(s[0]);
        Assert.Equal("Colour1", Tent(t));
        t.DontShowTentColors(s[0]);
        Assert.Equal("Plain", Tent(t));

        // The dialogue shows only the matching colour under AllColors.
        t.ShowUnlockDialogue(s[0]);
        Assert.True(t.DialogueBox.activeSelf && At(t.AllColors, "1").activeSelf);
        Assert.False(At(t.AllColors, "2").activeSelf || At(t.AllColors, "3").activeSelf);
        // Without a loaded video, YesUnlock only shows the not-available notice for about two
        // seconds. After LoadRewardedVideo, the same call closes the dialogue, unlocks swatch 1,
        // saves Tent1 as 1 and keeps colour 1.
        t.YesUnlock();
        Assert.True(t.VideoNotAvailable.activeSelf);
        Play.Frames(2);
        Assert.False(t.VideoNotAvailable.activeSelf);
        ConsoliAds.Instance.LoadRewardedVideo();
        t.YesUnlock();
        Assert.False(t.DialogueBox.activeSelf || At(s[0], "Lock").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Tent1"));
        Assert.Equal("Colour1", Tent(t));
        // Previewing locked swatch 2 and leaving it returns to the bought colour 1.
        t.ShowTentColors(s[1]);
        t.DontShowTentColors(s[1]);
        Assert.Equal("Colour1", Tent(t));

        // For the already unlocked swatch 3, ShowUnlockDialogue opens no dialogue and picks the
        // colour, so the colour stays after leaving the swatch.
        t.ShowTentColors(s[2]);
        t.ShowUnlockDialogue(s[2]);
        t.DontShowTentColors(s[2]);
        Assert.False(t.DialogueBox.activeSelf);
        Assert.Equal("Colour3", Tent(t));
        // Back in the room, the tent's image carries colour 3 and the bag step begins. The
        // interstitial at placement 1 is logged.
        t.NextStageButton();
        Play.Frames();
        SceneFour r = Play.Open<SceneFour>();
        Assert.Equal("Colour3", r.TentHighlight.transform.parent.GetComponent<Image>().sprite.name);
        Assert.True(r.BagHighlight.activeSelf && r.TextForBag.activeSelf && Play.Logged("ConsoliAds: interstitial at placement 1"));
        Assert.False(r.Bag.activeSelf || r.TentHighlight.activeSelf);
    }

    [Fact]
    public void FillingThePouchUnlocksTheCatRoomAndCongratulatesOnce()
    {
        Play.NewScene();
        // Saved Eraser3 and Pencil2 make those items start unlocked.
        PlayerPrefs.SetInt("Eraser3", 1);
        PlayerPrefs.SetInt("Pencil2", 1);
        Game();
        SceneFour r = Play.Open<SceneFour>();
        r.PencilStageButton();
        Play.Frames();
        SceneFourPencil p = Play.Open<SceneFourPencil>();
        // The button's name picks the bar: "2" shows only the second bar and "3" only the third.
        // Eraser3 clears the lock on item 3 of the second bar, and Pencil2 clears it on item 2 of
        // the third bar.
        p.ShowRequiredBars(new GameObject("2"));
        Assert.True(p.SecondBar.activeSelf && At(p.SecondBar, "2/Lock").activeSelf);
        Assert.False(p.FirstBar.activeSelf || p.ThirdBar.activeSelf || At(p.SecondBar, "3/Lock").activeSelf);
        p.ShowRequiredBars(new GameObject("3"));
        Assert.True(p.ThirdBar.activeSelf && !p.SecondBar.activeSelf && At(p.ThirdBar, "3/Lock").activeSelf);
        Assert.False(At(p.ThirdBar, "2/Lock").activeSelf);

        // The free sharpener and the saved eraser go straight into the pouch. Locked pencil 3
        // opens the dialogue with its preview.
        p.ShowUnlockDialogue(At(p.FirstBar, "1"));
        p.ShowUnlockDialogue(At(p.SecondBar, "3"));
        p.ShowUnlockDialogue(At(p.ThirdBar, "3"));
        Assert.True(In(p, "Sharpners/1") && In(p, "Erasers/3"));
        Assert.True(p.UnlockDialogue.activeSelf && At(p.Pencils, "3").activeSelf);
        // 4 is the three preview roots plus the single active preview, because
        // GetComponentsInChildren skips inactive transforms here.
        Assert.Equal(4, new[] { p.Sharpners, p.Erasers, p.Pencils }.Sum(g => g.GetComponentsInChildren<Transform>().Length));
        Assert.False(In(p, "Pencils/3"));
        // With a video loaded, YesUnlock closes the dialogue, clears the lock, saves Pencil3 and
        // adds the pencil to the pouch. The next button and particles follow between 1.45 and 1.55
        // seconds.
        ConsoliAds.Instance.LoadRewardedVideo();
        p.YesUnlock();
        Assert.False(p.UnlockDialogue.activeSelf || At(p.ThirdBar, "3/Lock").activeSelf);
        Assert.True(In(p, "Pencils/3"));
        Assert.Equal(1, PlayerPrefs.GetInt("Pencil3"));
        Play.Frames(1.45f);
        Assert.False(p.NextButton.activeSelf);
        Play.Frames(0.1f);
        Assert.True(p.NextButton.activeSelf && p.Particles.activeSelf);

        GameManager g = GameManager.Instance;
        // Finishing the pouch unlocks the cat room and shows the congratulations. Once that window
        // is closed and the sound stopped, neither comes back a second later.
        p.NextStage();
        Play.Frames();
        Assert.True(g.CatSceneUnlocked && r.NextButton.activeSelf && r.CongratulationsWindow.activeSelf);
        r.CongratulationsWindow.SetActive(false);
        Sound.StopOneShots(Sound.LevelCompleted);
        Play.Frames(1);
        Assert.False(r.CongratulationsWindow.activeSelf || Play.Playing(Sound.LevelCompleted));
        // Leaving resets the bedroom counters and stage flags, and the chooser's cat room button
        // becomes enabled with particles.
        r.NextStageButton();
        Play.Frames();
        Assert.Equal(0, g.MinorItemsCount + g.TotalMarksOnTheWall + g.BooksRemoved);
        Assert.False(g.TentStageDone || g.CheckPencilScene);
        LevelSelection rooms = Play.Open<LevelSelection>();
        Assert.True(rooms.CatScene.GetComponent<Button>().enabled && rooms.Particles.activeSelf);
    }

    [Fact]
    public void ALockedItemStaysOutOfThePouchUntilItsVideoCompletes()
    {
        Play.NewScene();
        Game();
        Play.Open<SceneFour>().PencilStageButton();
        Play.Frames();
        SceneFourPencil p = Play.Open<SceneFourPencil>();
        // While the dialogue for locked pencil 2 is open, picking free pencil 1 does not put it in
        // the pouch.
        p.ShowUnlockDialogue(At(p.FirstBar, "1"));
        p.ShowUnlockDialogue(At(p.SecondBar, "1"));
        p.ShowUnlockDialogue(At(p.ThirdBar, "2"));
        p.ShowUnlockDialogue(At(p.ThirdBar, "1"));
        Assert.False(In(p, "Pencils/1"));
        // No video is loaded, so YesUnlock only shows the notice. NoUnlock then closes the
        // dialogue, leaving pencil 2 locked, unsaved and out of the pouch, with no next button.
        p.YesUnlock();
        Assert.True(p.VideoNotAvailavle.activeSelf);
        Play.Frames(2);
        Assert.False(p.VideoNotAvailavle.activeSelf);
        p.NoUnlock();
        Play.Frames(2);
        Assert.False(p.UnlockDialogue.activeSelf || p.NextButton.activeSelf || In(p, "Pencils/2"));
        Assert.True(At(p.ThirdBar, "2/Lock").activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Pencil2"));
    }
}
