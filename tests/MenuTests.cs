/*
 * Each test drives a fresh scripted game session through text commands such as tap, wait, drag,
 * state and show, then checks substrings of the returned output or object positions read with
 * f_Show. The using declaration disposes every session when its test ends. A session starts either
 * with no save or with a given save string. Waits inside one f_Do call let animations and sounds
 * advance before later commands read state, so command order matters.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>
/// Главное меню и карта: задачи 1-7 и 14 и правила, на которых они стоят.
/// </summary>
public class MenuTests
{
    [Fact]
    public void startWithoutSaveWritesDefaultSaveAndShowsMainMenu()
    {
        using var session = new C_Session();
        string output = session.f_Do("state", "show SoundOn");
        Assert.Contains("audio: Music1 plays music1", output);
        Assert.Contains("screen=MainMenu", output);
        Assert.Contains("save=b001001l001001s1", output);
        Assert.Contains("SoundOn active=True", output);
        // The prefs file must hold only the gameData entry, with the same save string that state
        // reports; Trim drops surrounding whitespace.
        Assert.Equal("gameData=b001001l001001s1", File.ReadAllText(session.prefsPath).Trim());
    }

    [Fact]
    public void menuFishSwimTheWayTheyFaceAndWrapAtTheEdges()
    {
        using var session = new C_Session();
        session.f_Do("wait 0.1");
        // Positions taken at 0.1 seconds are the baseline for judging each fish's direction.
        var first = Enumerable.Range(0, 6).Select(i => session.f_Show("Fish" + i)).ToArray();
        session.f_Do("wait 0.25");
        for (int i = 0; i < 6; i++)
        {
            Assert.InRange(first[i].y, -3.2f, -1.8f);
            float dx = session.f_Show("Fish" + i).x - first[i].x;
            // A jump of 5 or more units in 0.25 seconds is read as a wrap to the far edge, so
            // direction is checked only for smaller moves.
            if (Math.Abs(dx) < 5)
            {
                // A fish rotated 180 degrees about y must move toward smaller x, and any other
                // fish toward larger x.
                Assert.True(first[i].line.Contains("rot=(0.00, 180.00, 0.00)") ? dx < 0 : dx > 0, first[i].line);
            }
        }
        float clouds = session.f_Show("Clouds").x;
        session.f_Do("wait 19");
        // After 19 more seconds every fish is still within ±11.2, which holds only if fish wrap at
        // the edges.
        Assert.All(Enumerable.Range(0, 6), i => Assert.InRange(session.f_Show("Fish" + i).x, -11.2f, 11.2f));
        Assert.NotEqual(clouds, session.f_Show("Clouds").x);
        // The hook must sit exactly on EndNode in both x and y.
        Assert.Equal(session.f_Show("EndNode").x, session.f_Show("Hook").x);
        Assert.Equal(session.f_Show("EndNode").y, session.f_Show("Hook").y);
    }

    [Fact]
    public void soundButtonsSwapAndMuteTheListener()
    {
        using var session = new C_Session();
        Assert.Contains("volume=0.00", session.f_Do("tap SoundOn", "wait 0.3", "show Camera"));
        // The pressed sound button hides itself, so only its partner stays tappable.
        Assert.Contains("SoundOn active=False", session.f_Do("show SoundOn"));
        Assert.Contains("volume=1.00", session.f_Do("tap SoundOff", "wait 0.3", "show Camera"));
        Assert.Contains("SoundOff active=False", session.f_Do("show SoundOff"));
    }

    [Fact]
    public void rateAndSiteOpenTheirAddresses()
    {
        using var session = new C_Session();
        string output = session.f_Do("tap Rate", "wait 0.3", "tap Dradetec", "wait 0.3");
        Assert.Contains("open url: https://store.invalid/app", output);
        Assert.Contains("open url: https://maker.invalid", output);
    }

    [Fact]
    public void quitEndsTheGame()
    {
        using var session = new C_Session();
        string output = session.f_Do("tap Quit", "wait 0.5", "state");
        Assert.Contains("application quit", output);
        // Once the game has quit, state prints no screen line.
        Assert.DoesNotContain("screen=", output);
    }

    [Fact]
    public void choosingABearShowsItOnTheMapAtItsLevel()
    {
        using var session = new C_Session();
        string output = session.f_Do("tap BBear", "wait 0.5", "show BBear", "show Music1");
        Assert.Contains("plays sound11", output);
        Assert.Contains("anim=tap", output);
        Assert.Contains("volume=0.50", output);
        // With no save, the chosen bear starts at level 1 of 1.
        Assert.Contains("screen=SelectLevel player=BBear level=1/1", session.f_Do("wait 2", "state"));
        Assert.Equal(session.f_Show("Level1").x, session.f_Show("MapBBear").x);
        // The bear that was not chosen keeps its map marker hidden.
        Assert.Contains("MapLBear active=False", session.f_Do("show MapLBear"));
    }

    [Fact]
    public void mapSlidesWithinItsEndsAndItsObjectsAnswerTaps()
    {
        using var session = new C_Session();
        // The camera moves opposite to the finger: a drag from 6 to -4 moves it by +10, to x=10.
        // The next drag, from 2 to 7, brings it to 5.
        session.f_Do("tap BBear", "wait 2", "drag 6 0 -4 0");
        Assert.Equal(10, session.f_Show("Camera").x);
        // The drag ends over the crab: a swipe is no tap.
        Assert.DoesNotContain("sound27", session.f_Do("drag 2 -4 7 -4", "wait 0.5"));
        Assert.Equal(5, session.f_Show("Camera").x);
        // Three drags of -16 would reach 53, but the camera stops at its right end of 40. The
        // reverse drags would reach -8 and stop at 0.
        session.f_Do("drag 8 0 -8 0", "drag 29 0 13 0", "drag 45 0 29 0");
        Assert.Equal(40, session.f_Show("Camera").x);
        session.f_Do("drag 32 0 48 0", "drag 16 0 32 0", "drag 0 0 16 0");
        Assert.Equal(0, session.f_Show("Camera").x);
        string output = session.f_Do("tap TurtlePalms", "wait 0.5", "show TurtlePalms", "show Music1");
        Assert.Contains("plays sound24", output);
        Assert.Contains("anim=tap", output);
        Assert.Contains("volume=0.50", output);
        // About 2 seconds after the tap the sound has ended and the music is back at full volume.
        Assert.Contains("volume=1.00", session.f_Do("wait 1.5", "show Music1"));
        Assert.Contains("screen=MainMenu", session.f_Do("tap Return", "wait 1", "state"));
    }

    [Fact]
    public void musicStaysLoweredWhileAnyTappedObjectPlays()
    {
        using var session = new C_Session();
        session.f_Do("tap BBear", "wait 2", "tap TurtlePalms", "wait 0.5", "tap WindPalms");
        // The turtle palms are done, the wind palms still play.
        Assert.Contains("volume=0.50", session.f_Do("wait 0.7", "show Music1"));
        // By 1.8 seconds the wind palms are done too, so the volume is restored.
        Assert.Contains("volume=1.00", session.f_Do("wait 0.6", "show Music1"));
    }

    [Fact]
    public void eachBearKeepsItsOwnSavedLevel()
    {
        using var session = new C_Session("b004006l002002s1");
        // With this save, BBear opens at level 4 of 6.
        Assert.Contains("player=BBear level=4/6", session.f_Do("tap BBear", "wait 2", "state"));
        Assert.Equal(session.f_Show("Level4").x, session.f_Show("MapBBear").x);
        Assert.Contains("LevelStar5 active=True", session.f_Do("show LevelStar5"));
        Assert.Contains("LevelStar6 active=False", session.f_Do("show LevelStar6"));
        // LBear reads its own level, 2 of 2, from the same save string.
        Assert.Contains("player=LBear level=2/2", session.f_Do("tap Return", "wait 1", "tap LBear", "wait 2", "state"));
        Assert.Equal(session.f_Show("Level2").x, session.f_Show("MapLBear").x);
    }
}
