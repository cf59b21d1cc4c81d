/*
 * Drives whole game sessions through C_Session and checks them only by the text the game prints.
 * Every test starts its own process, some from a given save string, and opens a level from the map
 * with f_StartLevel. It then taps, waits and reads the state line and show lines. On the state
 * line, split on spaces, field 3 is the fish count and field 4 is the time; show lines give pos,
 * rot, scale, active and anim. Heard sounds are checked through the "plays" lines in the output.
 */
using System;
using System.Linq;
using Xunit;

/// <summary>
/// Уровень: задачи 8-13 и правила, на которых они стоят.
/// </summary>
public class LevelTests
{
    /// <summary>
    /// Starting BBear's level from the map must play the level sounds and music, and must show
    /// level 1 with a target of 7 fish and a 70 s limit.
    /// </summary>
    [Fact]
    public void levelStartsFromTheMapBearAndKeepsAFewFishSwimming()
    {
        using var session = new C_Session();
        string output = session.f_StartLevel();
        Assert.Contains("plays sound20", output);
        Assert.Contains("audio: Music2 plays music2", output);
        Assert.Contains("screen=Game player=BBear level=1/1 fish=0/7", output);
        // Only the limit part of the time field is matched, because the elapsed part depends on
        // how long the start took (about 1.3 s, as in "time=1.3/70").
        Assert.Contains("/70 ", output);
        // Across four waits of 6 s each, exactly 3 pool fish are swimming at every check, off
        // screen included.
        for (int i = 0; i < 4; i++)
        {
            session.f_Do("wait 6");
            Assert.Equal(3, session.f_ActiveFish(false).Count);
        }
    }

    [Theory]
    [InlineData("b019019l001001s1", "fish=0/13 time=1.3/70 ")]
    [InlineData("b020020l001001s1", "fish=0/13 time=1.3/110 ")]
    public void fishTargetAndTimeGrowWithTheLevel(string save, string expected)
    {
        // Each save starts the bear further along the map, and two drags bring its map bear into
        // view; the two rows differ only in the time limit they expect, 70 against 110.
        using var session = new C_Session(save);
        Assert.Contains(expected, session.f_StartLevel("BBear", 2));
    }

    [Theory]
    [InlineData("b001001l001001s1", 0, 0.5f, 1.0f)]
    [InlineData("b010010l001001s1", 1, 1.5f, 3.0f)]
    public void fishSwimTheWayTheyFaceFasterEveryFiveLevels(string save, int drags, float min, float max)
    {
        using var session = new C_Session(save);
        session.f_StartLevel("BBear", drags);
        // The pool picks its fish at random: watch until one turned 180 on y has swum in view.
        bool turnedSeen = false;
        for (int i = 0; i < 120 && !turnedSeen; i++)
        {
            // Keeps each active fish's whole show result, so after the half-second wait both its
            // start x and its rotation are at hand.
            var before = session.f_ActiveFish(false).Keys.ToDictionary(name => name, session.f_Show);
            session.f_Do("wait 0.5");
            foreach (var (name, first) in before)
            {
                float dx = session.f_Show(name).x - first.x;
                // Only moves under 5 units in the half second are measured. A fish turned 180 on y
                // must move left, so its dx is negated before the range check. For example, at
                // level 1, dx = -0.7 on a turned fish gives 0.7, inside 0.48 to 1.02.
                if (Math.Abs(dx) < 5)
                {
                    bool turned = first.line.Contains("rot=(0.00, 180.00, 0.00)");
                    Assert.InRange(turned ? -dx : dx, min - 0.02f, max + 0.02f);
                    turnedSeen |= turned;
                }
            }
        }
        // Fails if, in up to 120 rounds of 0.5 s, no turned fish ever swam in view.
        Assert.True(turnedSeen);
    }

    [Fact]
    public void aCastFishCountsAndFillsTheBar()
    {
        using var session = new C_Session();
        session.f_StartLevel();
        // f_Catch keeps casting until the fish field changes. After one fish of seven and a
        // second's wait, the progress bar's x scale must read 9.50.
        Assert.Contains("fish=1/7", session.f_Catch());
        session.f_Do("wait 1");
        Assert.Contains("scale=(9.50, ", session.f_Do("show ProgressLine"));
    }

    [Fact]
    public void theLineGoesWhereThePressWasAndComesBackEmpty()
    {
        using var session = new C_Session();
        session.f_StartLevel();
        // A press at (0, 4) must not cast: the rod is still Waiting.
        Assert.Contains("rod=Waiting", session.f_Do("tap 0 4", "state"));
        session.f_Do("tap 5 0.5");
        // Anchor (2, 2.5) to (5, 0.5): 3.61 long, turned 56.31 degrees from straight down.
        float furthest = 0;
        // Takes 30 samples about one frame apart and keeps the greatest hook distance from the
        // anchor. It must be 3.61 within 0.02, so the hook stops at the press point and does not
        // run past it.
        for (int i = 0; i < 30; i++)
        {
            var hook = session.f_Show("Hook");
            furthest = Math.Max(furthest, (float)Math.Sqrt((hook.x - 2) * (hook.x - 2) + (hook.y - 2.5) * (hook.y - 2.5)));
            session.f_Do("wait 0.0167");
        }
        Assert.InRange(furthest, 3.59f, 3.63f);
        // A tap while the line is out leaves the rope at the cast angle.
        Assert.Contains("rot=(0.00, 0.00, 56.31)", session.f_Do("tap 0 -3", "show Rope"));
        // Two seconds later the hook is back with no fish. The rod is Waiting, the rope's scale is
        // (1, 0, 0), and its show line prints no rot at all.
        string after = session.f_Do("wait 2", "state", "show Rope");
        Assert.Contains("fish=0/7 ", after);
        Assert.Contains("rod=Waiting", after);
        Assert.Contains("scale=(1.00, 0.00, 0.00)", after);
        // The next cast, to (0, 0.5), lies 2 left of and 2 below the anchor (2, 2.5). That is 45
        // degrees the other way from straight down, read back in 0-360 as 315.
        Assert.DoesNotContain("rot=", after);
        // A second cast turns from straight down again, not from the first angle.
        Assert.Contains("rot=(0.00, 0.00, 315.00)", session.f_Do("tap 0 0.5", "wait 0.1", "show Rope"));
    }

    [Fact]
    public void theCrabCutsTheHookAndItComesBackForTheNextCast()
    {
        using var session = new C_Session();
        session.f_StartLevel();
        string output = "";
        // Taps the crab up to 6 times, waiting 4 s per try, until a try's output carries sound21.
        // The asserts below then read that last try.
        for (int i = 0; i < 6 && !output.Contains("plays sound21"); i++)
        {
            output = session.f_Do("tap SandCrab", "wait 1", "show Hook", "show SandCrab");
            session.f_Do("wait 3");
        }
        Assert.Contains("Hook active=False", output);
        Assert.Contains("anim=cut", output);
        // Once the crab has cut it, the hook is active again and a new tap on LevelShell plays
        // sound16.
        Assert.Contains("Hook active=True", session.f_Do("show Hook"));
        Assert.Contains("plays sound16", session.f_Do("tap LevelShell", "wait 0.1"));
    }

    [Fact]
    public void theTargetReachedWinsAndSavesTheNextLevelThenNextWalksThere()
    {
        using var session = new C_Session("b004006l002002s1");
        session.f_StartLevel("LBear");
        string state = "";
        // Seven catches meet the 7-fish target, so the last state must be the Win screen.
        for (int i = 0; i < 7; i++)
        {
            state = session.f_Catch();
        }
        Assert.Contains("screen=Win", state);
        Assert.Contains("bear=Happy", state);
        // About 1.5 s after the win, the stored save must already be the given string.
        Assert.Contains("save=b004006l002003s1", session.f_Do("wait 1.5", "state"));
        Assert.Contains("anim=win", session.f_Do("show UILBear"));
        Assert.Contains("anim=walk", session.f_Do("tap Next", "wait 0.6", "show MapLBear"));
        Assert.Contains("screen=SelectLevel", session.f_Do("tap Return", "wait 0.5", "state"));
        Assert.Contains("level=3/3 fish=0/7 time=", session.f_Do("wait 2", "state"));
        // After walking, the map bear stands exactly at the Level3 marker's x.
        Assert.Equal(session.f_Show("Level3").x, session.f_Show("MapLBear").x);
        Assert.Contains("save=b004006l003003s1", session.f_State());
    }

    [Fact]
    public void timeOutLosesAndReplayOrMapFollow()
    {
        using var session = new C_Session();
        session.f_StartLevel();
        // With about 1.3 s already gone at the start, waiting 69 s passes the 70 s limit. The bear
        // plays its lose animation and the time bar's x scale is 0.
        string lose = session.f_Do("wait 69", "state", "show UIBBear", "show TimeLine");
        Assert.Contains("screen=Lose", lose);
        Assert.Contains("anim=lose", lose);
        Assert.Contains("scale=(0.00, 1.00, 1.00)", lose);
        // Replay restarts the same level with the fish count and time back near zero.
        Assert.Contains("screen=Game player=BBear level=1/1 fish=0/7 time=0.", session.f_Do("tap Replay", "wait 1", "state"));
        // Waiting 70 s runs the replayed level out again before EndToMap is tapped. The bear stays
        // at level 1 and stands on its marker.
        Assert.Contains("screen=SelectLevel player=BBear level=1/1", session.f_Do("wait 70", "tap EndToMap", "wait 1", "state"));
        Assert.Equal(session.f_Show("Level1").x, session.f_Show("MapBBear").x);
    }

    [Fact]
    public void aWinThenMapPutsTheBearAtTheNextLevelAtOnce()
    {
        using var session = new C_Session();
        session.f_StartLevel();
        // Up to 10 catches, stopping at the first Win, since a single f_Catch can end without a
        // fish.
        for (int i = 0; i < 10 && !session.f_Catch().Contains("screen=Win"); i++)
        {
        }
        // Going to the map straight from the Win screen, without Next, already shows level 2 and
        // puts the bear on the Level2 marker.
        Assert.Contains("screen=SelectLevel player=BBear level=2/2", session.f_Do("wait 1.5", "tap EndToMap", "wait 1", "state"));
        Assert.Equal(session.f_Show("Level2").x, session.f_Show("MapBBear").x);
    }

    [Fact]
    public void pauseFreezesTheLevelAndResumeGoesOn()
    {
        using var session = new C_Session();
        session.f_StartLevel();
        string paused = session.f_Do("tap Pause", "wait 0.5", "state");
        Assert.Contains("screen=Pause", paused);
        var fish = session.f_ActiveFish(false).First();
        string still = session.f_Do("wait 2", "tap 2 -3", "wait 0.5", "state");
        // The time field read while paused must still be the same after 2 s more and a press: the
        // timer stands still, and the press casts nothing.
        Assert.Contains(paused.Split('\n').Last().Split(' ')[4], still);
        Assert.Contains("rod=Waiting", still);
        // A swimming fish keeps its exact x through the pause.
        Assert.Equal(fish.Value.x, session.f_Show(fish.Key).x);
        string resumed = session.f_Do("tap Resume", "wait 1", "state");
        Assert.Contains("screen=Game", resumed);
        // After Resume the time field must differ, so the timer runs again.
        Assert.DoesNotContain(paused.Split('\n').Last().Split(' ')[4], resumed);
        Assert.Contains("screen=SelectLevel", session.f_Do("tap Pause", "wait 0.5", "tap PauseToMap", "wait 1", "state"));
    }
}
