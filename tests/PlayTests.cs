/*
 * Plays levels through scripted flicks, collisions and waits, checking throw velocities, wind,
 * scoring, misses, end menus and ad logs. StartLevel opens level 0 unless given a number, and Said
 * counts sounds and ad events in the console log; frames default to one physics step, which keeps
 * the numbers exact.
 */
using System;
using System.Linq;
using AudienceNetwork;
using Game;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PlayTests : GameTest
{
    /// <summary>
    /// Prefix of every banner log line; adding disposed or shows to it counts those events.
    /// </summary>
    const string Banner = "banner BANNER_PLACEMENT_ID (BANNER_HEIGHT_50) ";

    [Fact]
    public void OpeningALevelShowsItsTargetMissesRoomAndBanner()
    {
        // Counted first, so the later check proves that a second of play kept the banner.
        var disposed = Said(Banner + "disposed");
        Run("tap Room 1");
        var game = StartLevel(4);
        // Level 4 gives target 7 and 13 misses; level 0 gives 3 and 15, and level 23 gives 26 and
        // 4.
        Assert.Equal("Rich Target\n7", game.PerfectScore.text);
        Assert.Equal("Miss Ball\n13", game.missBallText.text);
        Assert.Equal(new[] { false, true, false }, game.room.Select(r => r.activeSelf));
        Assert.Equal(1, Said("[Audience Network " + SdkVersion.Build + " stand-in] " + Banner + "shows at y 10"));
        Run("wait 1");
        Assert.Equal(disposed, Said(Banner + "disposed"));
    }

    [Fact]
    public void StartingPutsTheChosenBallAtTheStart()
    {
        PlayerPrefs.SetInt("Ball", 2);
        var game = StartLevel();
        var paper = game.paperBehaviour.transform;
        // Ball 2 shows only the third of the paper's five children, and the body stays kinematic
        // until thrown.
        Assert.Equal(new[] { false, false, true, false, false }, Enumerable.Range(0, 5).Select(i => paper.GetChild(i).gameObject.activeSelf));
        Assert.True(paper.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(15, game.missBall);
        Assert.NotEqual(0, game.windSpeed);
    }

    [Fact]
    public void EachNewWindGrowsToFiveTakesASideAndTurnsTheArrow()
    {
        var game = StartLevel();
        var arrow = Engine.Live.First(g => g.name == "ArrowAnimation").transform;
        for (int wind = 1; wind <= 20; wind++)
        {
            if (wind > 1) Run("hit BottomOfBin");
            var speed = Math.Abs(game.windSpeed);
            // Wind n lies between 0.5n - 0.5 and 0.5n for n up to ten, for example 1.0 to 1.5 for
            // the third, and after that anywhere from 0 to 5.
            Assert.InRange(speed, wind <= 10 ? wind * 0.5f - 0.5f : 0, Math.Min(wind * 0.5f, 5));
            // Negative wind shows the left fan and text, zero or positive the right; the text
            // holds the magnitude to two places, and the arrow turns to 180 only for positive
            // wind.
            Assert.True(game.fanLeft.activeSelf == game.windSpeed < 0 && game.fanRight.activeSelf == game.windSpeed >= 0);
            var text = game.windSpeed < 0 ? game.wu.windSpeed : game.wu.windSpeed1;
            Assert.True(Engine.Shown(text));
            Assert.Equal(Math.Round(speed, 2).ToString("0.00"), text.text);
            Assert.Equal(game.windSpeed > 0 ? 180 : 0, arrow.eulerAngles.y);
        }
    }

    [Fact]
    public void AFlickThrowsStraightAndTheWindStartsAFrameLater()
    {
        var game = StartLevel();
        var paper = game.paperBehaviour;
        var body = paper.GetComponent<Rigidbody>();
        Run("flick 540 960");
        // A flick to 540, 960 throws straight: 2.44 up and 1.45 forward.
        Assert.Equal(0, body.velocity.x, 4);
        Assert.Equal(2.44, body.velocity.y, 2);
        Assert.Equal(1.45, body.velocity.z, 2);
        Assert.Equal(1, Said("sound PaperThrow"));
        Assert.Equal(0, paper.transform.eulerAngles.x);
        // One frame later the wind has added -windSpeed / windDivision times one physics step
        // sideways, and the paper tilts to 10 degrees.
        Engine.Frame();
        Assert.Equal(-game.windSpeed / game.windDivision * Engine.FixedTime, body.velocity.x, 4);
        Assert.Equal(10, paper.transform.eulerAngles.x);
        // A second flick does nothing, so there is still only one throw sound.
        Run("flick 540 960");
        Assert.Equal(1, Said("sound PaperThrow"));
    }

    [Fact]
    public void AFlickIsSeenWhenFramesRunFasterThanThePhysics()
    {
        var body = StartLevel().paperBehaviour.GetComponent<Rigidbody>();
        // Two frames per physics step must still catch the flick.
        Engine.FrameTime = Engine.FixedTime / 2;
        Run("flick 540 960");
        Assert.Equal(2.44, body.velocity.y, 2);
    }

    [Fact]
    public void AFlickToTheRightThrowsRightHeldAt45Degrees()
    {
        var body = StartLevel().paperBehaviour.GetComponent<Rigidbody>();
        Run("flick 1080 100");
        Assert.Equal(2.07, body.velocity.x, 2);
    }

    [Fact]
    public void APaperInTheBinScoresFlashesThePerfectSignAndComesBack()
    {
        var game = StartLevel();
        var paper = game.paperBehaviour;
        var wind = game.windSpeed;
        // Entering scores 1 and flashes the perfect sign; the bin-bottom hit makes the paper
        // kinematic and level again and draws a new wind.
        Run("flick 540 960", "enter");
        Assert.Equal("Score\n1", game.scoreText.text);
        Assert.Equal(1, PlayerPrefs.GetInt("TotalScore"));
        Assert.True(game.parfectScore.activeSelf);
        Assert.Equal(1, Said("sound PerfectScore"));
        Run("hit BottomOfBin");
        Assert.True(paper.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(0, paper.transform.eulerAngles.x);
        Assert.NotEqual(wind, game.windSpeed);
        Run("wait 0.5");
        Assert.False(game.parfectScore.activeSelf);
    }

    [Fact]
    public void ARimHitBouncesOnceAndStopsTheScore()
    {
        var game = StartLevel();
        var body = game.paperBehaviour.GetComponent<Rigidbody>();
        // The first rim hit sets exactly 0.3 sideways and 1 up; a second rim hit leaves the
        // sideways speed, and an entry after a rim hit scores nothing.
        Run("flick 540 960", "wait 0.1", "hit model_trash_can_collision_left");
        Assert.Equal(0.3, body.velocity.x, 4);
        Assert.Equal(1, body.velocity.y, 4);
        Run("hit model_trash_can_collision_right", "enter");
        Assert.Equal(0.3, body.velocity.x, 4);
        Assert.Equal(0, game.score);
    }

    [Fact]
    public void TouchingTheCanBodyFirstStopsTheRimBounce()
    {
        var game = StartLevel();
        var body = game.paperBehaviour.GetComponent<Rigidbody>();
        // Touching the can body first disables the rim bounce, and the entry still scores.
        Run("flick 540 960", "hit Model_trash_can", "hit model_trash_can_collision_right", "enter");
        Assert.Equal(2.44, body.velocity.y, 2);
        Assert.Equal(1, game.score);
    }

    [Fact]
    public void AMissIsCountedAndANewPaperComes()
    {
        var game = StartLevel();
        var first = game.paperBehaviour;
        // A ground hit counts a miss and swaps in a new paper; the new paper hitting a missed one
        // counts another miss.
        Run("flick 540 960", "hit Ground");
        Assert.Equal("Miss Ball\n14", game.missBallText.text);
        Assert.False(first.enabled);
        Assert.NotSame(first, game.paperBehaviour);
        Run("hit prefab_paper(Clone)");
        Assert.Equal(13, game.missBall);
    }

    [Fact]
    public void TheEleventhMissedPaperRemovesTheFirst()
    {
        var game = StartLevel();
        var first = game.paperBehaviour.gameObject;
        // The eleventh miss destroys the first paper, keeping ten; a destroyed object tests false.
        for (int miss = 0; miss < 10; miss++) Run("hit Ground");
        Assert.True(first);
        Run("hit Ground");
        Assert.False(first);
        Assert.Equal(10, game.missedPaper.Count);
    }

    [Fact]
    public void TheLastMissEndsTheGameAndLoadsNoPaper()
    {
        var game = StartLevel(23);
        // Level 23 allows four misses; the fourth keeps the same paper, and game over and its ad
        // follow a second later.
        for (int miss = 0; miss < 3; miss++) Run("hit Ground");
        var last = game.paperBehaviour;
        Run("hit Ground");
        Assert.Same(last, game.paperBehaviour);
        Assert.False(game.GameOverMenu.activeSelf);
        Run("wait 1");
        Assert.True(game.GameOverMenu.activeSelf);
        Assert.Equal(1, FacebookAdManager.adCount);
    }

    [Fact]
    public void ReachingTheTargetUnlocksTheNextLevelAndOpensItsMenu()
    {
        var game = StartLevel();
        // Three scores reach level 0's target and raise LevelNo to 1 at once, while the menu and
        // its ad wait a second.
        for (int score = 0; score < 3; score++) Run("flick 540 960", "enter", "hit BottomOfBin");
        Assert.Equal(1, PlayerPrefs.GetInt("LevelNo"));
        Assert.False(game.LevelCompleteMenu.activeSelf);
        Run("wait 1");
        Assert.True(game.LevelCompleteMenu.activeSelf);
        Assert.Equal(1, FacebookAdManager.adCount);
    }

    [Fact]
    public void NextRetryAndHomeLeaveTheLevelAndRemoveTheBanner()
    {
        var game = StartLevel(22);
        var disposed = Said(Banner + "disposed");
        Run("tap Next");
        Assert.Equal(disposed + 1, Said(Banner + "disposed"));
        Assert.Equal(23, PlayerPrefs.GetInt("Level"));
        Assert.NotSame(game, Find<PaperManager>());
        // Banner shows from StartLevel, both Nexts and Retry make four, and Level still reads 23.
        Run("tap Next", "tap Retry", "wait 0.2");
        Assert.Equal(23, PlayerPrefs.GetInt("Level"));
        Assert.Equal("Rich Target\n26", Find<PaperManager>().PerfectScore.text);
        Assert.Equal(4, Said(Banner + "shows"));
        Run("tap Home");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void TheInterstitialShowsLoadedAtEveryOtherEndAndPreloadsTheNext()
    {
        var game = StartLevel();
        Assert.Equal(1, Said("Interstitial ad loaded."));
        for (int end = 1; end <= 4; end++)
        {
            game.GameOver();
            Run("wait 0.2");
            // Ends 1 to 4 give end / 2 = 0, 1, 1 and 2 shows, one every second end; loads go from
            // 1 to 3, one after each show.
            Assert.Equal(end / 2, Said("interstitial INTERSTITIAL_PLACEMENT_ID shows"));
        }
        Assert.Equal(3, Said("Interstitial ad loaded."));
    }

    [Fact]
    public void OneAdManagerAndOneBannerLiveAcrossScenes()
    {
        // Leaving the level keeps both ad instances, each on a single live object.
        var manager = FacebookAdManager.Instance;
        var banner = FacebookBannerAd.Instance;
        StartLevel();
        Run("tap Home");
        Assert.Same(manager, FacebookAdManager.Instance);
        Assert.Same(banner, FacebookBannerAd.Instance);
        Assert.Single(Engine.Live, g => g.GetComponent<FacebookAdManager>());
        Assert.Single(Engine.Live, g => g.GetComponent<FacebookBannerAd>());
    }
}
