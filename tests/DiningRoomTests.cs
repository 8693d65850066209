/*
 * Tests the dining room level. Open builds a bare room with a cloth bar, two vase bars, cloth and
 * vase displays, unlock previews and three dirt patches, registers it under the dining state and
 * opens it. One fact sweeps the dirt, switches bars, previews items, stands the vase up and checks
 * that the chooser opens the bedroom. The other buys a cloth and a vase by rewarded video and
 * checks that both stay bought on the next opening and after a restart.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameManager;
using static Play;

public class DiningRoomTests
{
    // Children "from".."to" of p, each with a child sub; from 0: child 0 named sub, all Images with sprites of their names.
    static void Kids(GameObject p, int from, int to, string sub = null)
    {
        for (int i = from; i <= to; i++)
        {
            GameObject kid = Play.Child(p, i == 0 ? sub : "" + i);
            if (from == 0) kid.AddComponent<Image>().sprite = new Sprite { name = kid.name };
            else if (sub != null) Play.Child(kid, sub);
        }
    }

    static SceneThree Open()
    {
        SceneThree s = Play.Prefab<SceneThree>();
        s.TableClothesBar.name = "ClothesBar";
        s.VaseBarsWhole.name = "VasesBar";
        // Cloth items 1 to 3 sit under BarBack, and vase items 1 to 3 and 4 to 5 are split over
        // the two vase bars, each with an active Lock.
        Kids(Play.Child(s.TableClothesBar, "BarBack"), 1, 3, "Lock");
        s.VaseBar1.transform.parent = s.VaseBarsWhole.transform;
        s.VaseBar2.transform.parent = s.VaseBarsWhole.transform;
        s.VaseBar1.SetActive(true);
        Kids(s.VaseBar1, 1, 3, "Lock");
        Kids(s.VaseBar2, 4, 5, "Lock");
        Kids(s.TableClothes, 0, 3, "CurrentClothe");
        Kids(s.UpRightVases, 0, 5, "CurrentVase");
        // The standing vase starts hidden; picking up the vase swaps it in for CurrentVase.
        Play.Child(s.UpRightVases, "StraightVase", false);
        // The unlock dialogue holds three cloth previews and five vase previews, numbered like the
        // bar items.
        Kids(Play.Child(s.UnlockDialogue, "ClothesToUnlock"), 1, 3);
        Kids(Play.Child(s.UnlockDialogue, "VasesToUnlock"), 1, 5);
        // The vase-bar button sits under an inactive Panel, so the first fact uses
        // activeInHierarchy to see the panel appear after sweeping.
        s.ShowVaseBarButton.transform.parent = Play.Child(s.gameObject, "Panel", false).transform;
        // Three dirt patches, each with a droppable that the broom clears.
        for (int i = 1; i <= 3; i++) Play.Child(s.gameObject, "Dirt" + i).AddComponent<SceneThreeDroppable>();
        Play.Game(GameState.SceneThree, s, Play.Rooms());
        return Play.Open<SceneThree>();
    }

    static Sprite Shown(GameObject c, string n) => At(c, n).GetComponent<Image>().sprite;
    static bool On(GameObject c, string path) => At(c, path).activeSelf;

    [Fact]
    public void SweepingDecoratingAndStandingTheVaseUpReturnsToTheRoomsWithTheBedroomOpen()
    {
        Play.NewScene();
        SceneThree s = Open();
        Assert.True(s.Window.activeSelf);
        Assert.True(Play.Logged("GA_Analytics: screen LevelThree") && Play.Track(0));
        // Text dragged onto dirt leaves it in place; only the broom sweeps.
        Play.Drag(s.TextOne, At(s.gameObject, "Dirt1"));
        Assert.True(On(s.gameObject, "Dirt1"));
        // The cloth bar stays hidden until the third patch is gone, and then the broom is put
        // away.
        for (int i = 1; i <= 3; i++)
        {
            Play.Frames();
            Assert.False(s.TableClothesBar.activeSelf);
            Play.Drag(s.Broom, At(s.gameObject, "Dirt" + i));
            Assert.False(On(s.gameObject, "Dirt" + i));
        }
        Play.Frames();
        Assert.False(s.Broom.activeSelf);
        Assert.True(s.TableClothesBar.activeSelf && s.ShowVaseBarButton.activeInHierarchy);

        // The vase bars and the cloth bar replace each other, and within the vase bars only one of
        // bar 1 and bar 2 shows at a time.
        s.ShowVaseBars();
        Play.Frames();
        Assert.True(s.VaseBarsWhole.activeSelf && !s.TableClothesBar.activeSelf);
        s.ShowVaseBar2();
        Assert.True(s.VaseBar2.activeSelf && !s.VaseBar1.activeSelf);
        s.ShowVaseBar1();
        Assert.True(s.VaseBar1.activeSelf && !s.VaseBar2.activeSelf);
        s.ShowClothBar();
        Assert.True(s.TableClothesBar.activeSelf && !s.VaseBarsWhole.activeSelf);

        // Nothing is bought yet, so previewing cloth 2 and vase 5 and leaving them restores the
        // starting sprites.
        Sprite cloth = Shown(s.TableClothes, "CurrentClothe"), vase = Shown(s.UpRightVases, "CurrentVase");
        s.CheckingItemOutClothes(At(s.TableClothesBar, "BarBack/2"));
        Assert.Equal("2", Shown(s.TableClothes, "CurrentClothe").name);
        s.StopCheckingItemOutClothes(At(s.TableClothesBar, "BarBack/2"));
        s.CheckingItemOutVases(At(s.VaseBar2, "5"));
        Assert.Equal("5", Shown(s.UpRightVases, "CurrentVase").name);
        s.StopCheckingItemOutVases(At(s.VaseBar2, "5"));
        Assert.Equal(cloth, Shown(s.TableClothes, "CurrentClothe"));
        Assert.Equal(vase, Shown(s.UpRightVases, "CurrentVase"));

        // Picking up the vase stands it up, shows particles and text, and plays the level-complete
        // sound. The next button appears between 2.9 and 3.0 seconds after
        // DelayForNextStageButton.
        s.PickUpTheVase(At(s.UpRightVases, "CurrentVase"));
        Assert.True(s.Particles.activeSelf && s.DecorationText.activeSelf && Play.Playing(SoundManager.Instance.LevelCompleted));
        Assert.True(On(s.UpRightVases, "StraightVase") && !On(s.UpRightVases, "CurrentVase"));
        s.DelayForNextStageButton();
        Play.Frames(2.9f);
        Assert.False(s.NextStageButton.activeSelf);
        Play.Frames(0.1f);
        Assert.True(s.NextStageButton.activeSelf);

        // Leaving stops track 0. The chooser shows the bedroom unlocked with particles, while the
        // kitchen keeps its black layer.
        s.NextStage();
        Play.Frames();
        LevelSelection rooms = Play.Open<LevelSelection>();
        Assert.False(Play.Track(0));
        Assert.False(On(rooms.Bedroom, "BlackLayer"));
        Assert.True(rooms.Bedroom.GetComponent<SpriteButton>().enabled && rooms.Particles.activeSelf);
        Assert.True(On(rooms.Kitchen, "BlackLayer"));
    }

    [Fact]
    public void UnlockingByRewardedVideoAppliesAndSavesTheItemForLaterOpenings()
    {
        Play.NewScene();
        SceneThree s = Open();
        GameObject cloth = At(s.TableClothesBar, "BarBack/2"), vase = At(s.VaseBar2, "4");
        // The dialogue shows only the chosen item's preview, and NoUnlock closes it.
        s.VaseShowUnlockBox(vase);
        Assert.True(s.UnlockDialogue.activeSelf && On(s.UnlockDialogue, "VasesToUnlock/4"));
        s.NoUnlock();
        Assert.False(s.UnlockDialogue.activeSelf);

        s.ShowUnlockBox(cloth);
        Assert.True(s.UnlockDialogue.activeSelf);
        // Builds all eight preview paths, three cloths or five vases chosen by the group's first
        // letter, and expects only cloth 2's preview to be on.
        Assert.Equal(new[] { "ClothesToUnlock/2" }, new[] { "ClothesToUnlock", "VasesToUnlock" }
            .SelectMany(g => Enumerable.Range(1, g[0] == 'C' ? 3 : 5).Select(i => g + "/" + i)).Where(p => On(s.UnlockDialogue, p)));
        // Without a video, the notice is on at 1.9 seconds and gone by 2.0. The dialogue stays
        // open, the lock stays on and TableCloth2 is not saved.
        s.YesUnlock();
        Play.Frames(1.9f);
        Assert.True(s.VideoNotAvailable.activeSelf);
        Play.Frames(0.1f);
        Assert.False(s.VideoNotAvailable.activeSelf);
        Assert.True(On(cloth, "Lock") && s.UnlockDialogue.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("TableCloth2"));

        // With a video, cloth 2 unlocks, is applied and saved as 1. It survives a hover, and
        // opening its box again shows no dialogue.
        ConsoliAds.Instance.LoadRewardedVideo();
        s.YesUnlock();
        Assert.False(On(cloth, "Lock") || s.UnlockDialogue.activeSelf);
        Assert.Equal("2", Shown(s.TableClothes, "CurrentClothe").name);
        Assert.Equal(1, PlayerPrefs.GetInt("TableCloth2"));
        s.CheckingItemOutClothes(cloth);
        s.StopCheckingItemOutClothes(cloth);
        Assert.Equal("2", Shown(s.TableClothes, "CurrentClothe").name);
        s.ShowUnlockBox(cloth);
        Assert.False(s.UnlockDialogue.activeSelf);

        // Vase 4 unlocks and is applied the same way.
        s.VaseShowUnlockBox(vase);
        ConsoliAds.Instance.LoadRewardedVideo();
        s.YesUnlock();
        Assert.False(On(vase, "Lock") || s.UnlockDialogue.activeSelf);
        Assert.Equal("4", Shown(s.UpRightVases, "CurrentVase").name);

        // The next opening through the room chooser, then one after a restart.
        foreach (bool restart in new[] { false, true })
        {
            if (restart)
            {
                Play.NewScene(restart: true);
                Open();
            }
            else
            {
                s.NextStage();
                Play.Frames();
                Play.Open<LevelSelection>().OnDiningroomSelected();
                Play.Frames();
            }
            s = Play.Open<SceneThree>();
            // Saved items start unlocked and applied, and open no dialogue; the unbought items
            // keep their locks.
            Assert.False(On(s.TableClothesBar, "BarBack/2/Lock") || On(s.VaseBar2, "4/Lock"));
            Assert.True(On(s.TableClothesBar, "BarBack/1/Lock") && On(s.VaseBar2, "5/Lock") && On(s.VaseBar1, "1/Lock"));
            s.ShowUnlockBox(At(s.TableClothesBar, "BarBack/2"));
            s.VaseShowUnlockBox(At(s.VaseBar2, "4"));
            Assert.False(s.UnlockDialogue.activeSelf);
            Assert.Equal("2", Shown(s.TableClothes, "CurrentClothe").name);
            Assert.Equal("4", Shown(s.UpRightVases, "CurrentVase").name);
        }
    }
}
