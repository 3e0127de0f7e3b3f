/*
 * Plays the game through a text host and checks what it prints. Menu sends console output into one
 * shared writer and starts the host. Run feeds typed commands to the host and returns only the
 * text printed by the last command. Tests assert on printed screens, on "look" listings of objects
 * and on "sound" lines. The host state and the writer are shared by all tests, so every test
 * begins with Menu or Play to restart from the main menu.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

// The engine stand-in's state is global, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each job played through the host, as a user types it.</summary>
public class JobTests
{
    /// <summary>
    /// Static and reused by every test, so anything left in it from earlier commands stays until
    /// Run clears it. Run with no commands returns that leftover text.
    /// </summary>
    private static readonly StringWriter output = new StringWriter();

    private static void Menu()
    {
        // The output is redirected before Host.Start, so start-up text lands in the writer; the
        // next Run clears it before its first command, so assertions never see it.
        Console.SetOut(output);
        Host.Start();
    }

    /// <summary>Runs the commands and returns what the last one printed.</summary>
    private static string Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            // Clearing before each command, not once, is what limits the result to the last
            // command: Run("e", "wait 3.1") returns only what the wait printed.
            output.GetStringBuilder().Clear();
            Host.Run(command);
        }
        return output.ToString();
    }

    /// <summary>From the menu to the first frames of play, in front of the box counter.</summary>
    private static void Play()
    {
        Menu();
        // The countdown shows 3 at "e" and reaches KRENI! 2.5 s later (see the tutorial test), so
        // 3.1 s puts play 0.6 s in, where the timer reads 89s.
        Run("click StartGameButton", "e", "wait 3.1");
    }

    /// <summary>
    /// Splitting gives one more piece than there are matches: splitting "a X b X" on "X" gives 3
    /// pieces, so 2. Overlapping matches count once: "aaa" on "aa" gives 1.
    /// </summary>
    private static int Count(string text, string part) => text.Split(part).Length - 1;

    [Fact]
    public void MainMenuStartsTheGameAndQuits()
    {
        Menu();
        Assert.Contains("Pritisni E", Run("click StartGameButton"));
        Menu();
        Assert.Contains("the game quit", Run("click ExitGameButton"));
    }

    [Fact]
    public void TutorialCountdownPlayingGameOverAndBack()
    {
        Menu();
        Assert.Contains("Pritisni E", Run("click StartGameButton", "wait 2"));
        // From here the steps add up: 0.5 s shows 2, 2.5 s shows KRENI!, 3.1 s shows 89s, then 10
        // more seconds show 79s, and 81 more end the round with the timer gone.
        Assert.Equal("screen: 3\n", Run("e"));
        Assert.Equal("screen: 2\n", Run("wait 0.5"));
        Assert.Equal("screen: KRENI!\n", Run("wait 2"));
        Assert.StartsWith("screen: 0/7 89s", Run("wait 0.6"));
        Assert.StartsWith("screen: 0/7 79s", Run("wait 10"));
        Assert.Contains("0/7 | ", Run("wait 81"));
        Assert.Contains("Pritisni E", Run("click PlayAgainButton"));
        // Only the final "e" is counted, since Run returns just that command's text.
        Assert.Equal(1, Count(Run("e", "wait 3.1", "e", "a 0.4", "e"), "sound ElementPlaced"));
        Assert.Contains("[StartGameButton]", Run("wait 90", "click MainMenuButton"));
    }

    [Fact]
    public void CarryAPartToAnEmptyCounter()
    {
        Play();
        Assert.Contains("Player (-4, 0, 0) turned (0, 270, 0) holds Žica(Clone)", Run("a 0.8", "e", "look"));
        string placed = Run("d 0.4", "e");
        Assert.Contains("sound ElementPlaced", placed);
        string look = Run("look");
        Assert.Contains("ClearCounter (-2, 0, 1.5) holds Žica(Clone)", look);
        Assert.Contains("ClearCounter (-4, 0, 1.5)\n", look);
        Assert.Contains("Player (-2, 0, 0) turned (0, 90, 0)\n", look);
    }

    [Fact]
    public void BoxCounterStacksThreeAndHandsOutTheTop()
    {
        Menu();
        // A single box is there 3.1 s in. After 12 more seconds there are three, and the top one
        // sits at height 1.3.
        Assert.Equal(1, Count(Run("click StartGameButton", "wait 3.1", "look"), "BoxVisual(Clone)"));
        string full = Run("wait 12", "look");
        Assert.Equal(3, Count(full, "BoxVisual(Clone)"));
        Assert.Contains("BoxVisual(Clone) (0, 1.3, 1.5)", full);
        string taken = Run("e", "wait 3.1", "e", "look");
        Assert.Equal(2, Count(taken, "BoxVisual(Clone)"));
        Assert.DoesNotContain("(0, 1.3, 1.5)", taken);
        Assert.Contains("holds Kutija(Clone)", taken);
        Assert.Equal(3, Count(Run("wait 3.1", "look"), "BoxVisual(Clone)"));
    }

    [Fact]
    public void MakeAComponentWhileTheBarFills()
    {
        Play();
        Assert.Contains("ProgressBar (2, 2, 1.5) fill 0\n", Run("a 0.8", "e", "d 1.2", "e", "look"));
        // One f fills the bar to 0.5. After the part is lifted and set back, two more presses are
        // needed before CompleteMake plays.
        Assert.Contains("sound EachMake", Run("f"));
        Assert.Contains("ProgressBar (2, 2, 1.5) fill 0.5\n", Run("look"));
        Assert.DoesNotContain("ProgressBar", Run("e", "look"));
        Run("e", "f");
        Assert.Contains("sound CompleteMake", Run("f"));
        string made = Run("look");
        Assert.Contains("ComponentCounter (2, 0, 1.5) holds Elektronika(Clone)", made);
        Assert.DoesNotContain("ProgressBar", made);
        // Pressing f again on the finished component plays no sound.
        Assert.DoesNotContain("sound", Run("f"));
    }

    [Fact]
    public void PackOnlyWhatTheBoxTakesOnce()
    {
        Play();
        string refused = Run("e", "a 0.8", "e", "look");
        Assert.Contains("holds Kutija(Clone)", refused);
        Assert.Contains("ClearCounter (-4, 0, 1.5) holds Žica(Clone)", refused);
        string packed = Run("d 0.4", "e", "d 2", "e", "a 2", "e", "look");
        Assert.Contains("ClearCounter (-2, 0, 1.5) holds Kutija(Clone)", packed);
        Assert.Contains("GorivoVisual", packed);
        Assert.DoesNotContain("ElektronikaVisual", packed);
        Assert.Contains("holds Gorivo(Clone)", Run("d 2.4", "e", "a 2.4", "e", "look"));
    }

    [Fact]
    public void OrdersComeEveryFiveSecondsFourAtMost()
    {
        Play();
        Assert.Contains("| Sonda | Elektronika za svemirsku sondu.\n", Run("wait 4.8"));
        Assert.Contains("| Rezervoar | Gorivo za probni let.\n", Run("wait 0.2"));
        string four = Run("wait 20");
        // After 20 more seconds only four orders are listed.
        Assert.EndsWith("| Sonda | Elektronika za svemirsku sondu. | Rezervoar | Gorivo za probni let. | Kapsula | Trup i gorivo za kapsulu. | Satelit | Trup i elektronika za satelit.\n", four);
        string look = Run("look");
        // The four orders need 1 + 1 + 2 + 2 = 6 ingredient icons, and two of them are Trup.
        Assert.Equal(6, Count(look, "Icon(Clone)"));
        Assert.Equal(2, Count(look, "sprite TrupIcon"));
    }

    [Fact]
    public void DeliverAMatchingBoxAndAWrongOne()
    {
        Play();
        string delivered = Run("a 0.8", "e", "d 1.2", "e", "f", "f", "a 0.4", "e", "d 0.4", "e", "d 0.4", "e");
        Assert.Contains("sound RecipeSuccess at volume 1", delivered);
        // One delivery raises the score to 1/7 with 86s left.
        Assert.EndsWith("screen: 1/7 86s\n", delivered);
        Assert.DoesNotContain("Kutija", Run("look"));
        Assert.Contains("sound RecipeFailed", Run("wait 5", "a 0.8", "e", "d 0.8", "e"));
        Assert.DoesNotContain("Kutija", Run("look"));
        Assert.StartsWith("screen: 1/7 | ", Run("wait 90"));
    }

    [Fact]
    public void PauseStopsTimeUntilContinued()
    {
        Play();
        // The timer still reads 89s after two paused seconds, and one second after Continue it
        // reads 88s.
        Assert.Equal("screen: 0/7 89s | Sonda | Elektronika za svemirsku sondu. | [MainMenuButton] | [ContinueButton] | [OptionsButton]\n",
            Run("escape", "wait 2"));
        Assert.StartsWith("screen: 0/7 88s | Sonda | Elektronika za svemirsku sondu.\n", Run("click ContinueButton", "wait 1"));
        // A second escape resumes, so the pause buttons are gone.
        Assert.DoesNotContain("[ContinueButton]", Run("escape", "escape"));
        Assert.Contains("[StartGameButton]", Run("escape", "click MainMenuButton"));
        // Starting again from the main menu goes back through the tutorial and countdown.
        Assert.Equal("screen: 2\n", Run("click StartGameButton", "e", "wait 0.5"));
    }

    [Fact]
    public void OptionsStepBothVolumes()
    {
        Play();
        Assert.Contains("Zvučni Efekti: 10 | Muzika: 3", Run("e", "escape", "click OptionsButton"));
        // Sound effects wrap from 10 to 0 on one click, and five more clicks give 5. Music goes
        // from 3 to 10 after seven clicks and wraps to 0 on the eighth.
        Assert.Contains("Zvučni Efekti: 0 | ", Run("click SoundEffectsButton"));
        Run(Enumerable.Repeat("click SoundEffectsButton", 5).ToArray());
        Assert.Contains("Muzika: 10", Run(Enumerable.Repeat("click MusicButton", 7).ToArray()));
        Assert.Contains("Zvučni Efekti: 5 | Muzika: 0", Run("click MusicButton"));
        Assert.Contains("GameMusicManager (0, 0, 0) volume 0\n", Run("look"));
        Assert.DoesNotContain("[SoundEffectsButton]", Run("click CloseButton"));
        Assert.Contains("[SoundEffectsButton]", Run("click OptionsButton"));
        Assert.DoesNotContain("[SoundEffectsButton]", Run("escape"));
        // A sound-effects level of 5 plays sounds at volume 0.5.
        Assert.Contains("sound ElementPlaced at volume 0.5", Run("a 0.4", "e"));
    }

    [Fact]
    public void CountersIgnoreWhatTheyCannotUse()
    {
        Menu();
        Run("click StartGameButton", "wait 3.1", "e");
        // Pressing e here leaves the player at the start with empty hands.
        Assert.Contains("Player (0, 0, 0)\n", Run("e", "look"));
        string refused = Run("wait 3.1", "d 1.6", "e", "a 1.2", "e", "look");
        Assert.Contains("Player (2, 0, 0) turned (0, 270, 0) holds Gorivo(Clone)", refused);
        Assert.Contains("ComponentCounter (2, 0, 1.5)\n", refused);
        Assert.DoesNotContain("sound", Run("d 0.4", "e"));
        Assert.Contains("holds Gorivo(Clone)", Run("look"));
    }

    [Fact]
    public void CamerasSwapAndFollow()
    {
        Play();
        // Each q swaps priorities 9 and 10 between the free-look and follow cameras.
        Assert.Contains("FreeLookCamera (0, 5, -7) priority 9\nFollowCamera (0, 12, 0) priority 10", Run("q", "look"));
        Assert.Contains("FreeLookCamera (0, 5, -7) priority 10\nFollowCamera (0, 12, 0) priority 9", Run("q", "look"));
        string moved = Run("d 0.4", "look");
        Assert.Contains("FollowCamera (2, 12, 0)", moved);
        // The minimap camera keeps 20 above the player and turns with the player's heading: 90
        // after moving with d, 180 after moving with s.
        Assert.Contains("MinimapCamera (2, 20, 0) turned (90, 90, 0)", moved);
        Assert.Contains("MinimapCamera (2, 20, -2) turned (90, 180, 0)", Run("s 0.4", "look"));
    }
}
