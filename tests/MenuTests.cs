/*
 * Drives the main menu by scripted taps and checks what each tap leaves behind: stored PlayerPrefs
 * keys, shown panels and buttons, the audio pause flag, console output and the active scene. Tests
 * that need earlier progress seed the keys through Menu before tapping.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void OpeningTheMenuShowsLocksScoreSoundAndPrices()
    {
        // Set to zero first, so the check below proves that opening the menu restores a time scale
        // of 1.
        Time.timeScale = 0;
        // Sound 1 means muted, so all audio pauses and the off button shows; LevelNo 2 leaves
        // child 2 playable and locks child 3; Selection1 hides the second price.
        var menu = Menu(("LevelNo", 2), ("TotalScore", 7), ("Sound", 1), ("Selection1", 1));
        Assert.Equal(1, Time.timeScale);
        Assert.True(menu.LevelSelectionMain.GetChild(2).GetComponent<Button>().interactable);
        var locked = menu.LevelSelectionMain.GetChild(3);
        Assert.Same(menu.levelLock, locked.GetComponent<Image>().sprite);
        Assert.False(locked.GetComponent<Button>().interactable);
        Assert.False(locked.GetChild(0).gameObject.activeSelf);
        Assert.Equal("7", menu.scoreText.text);
        Assert.True(AudioListener.pause);
        Assert.True(menu.SoundOffBtn.activeSelf && !menu.SoundOnBtn.activeSelf);
        Assert.Equal("100", menu.selectionPrize[0].text);
        Assert.True(menu.selectionPrize[0].enabled && !menu.selectionPrize[1].enabled);
    }

    [Fact]
    public void ABoughtFruitOrThePaperIsChosenAndTheModeMenuOpens()
    {
        // SelectWatermelan, owned through Selection2, stores Ball 3, while SelectPaper stores Ball
        // 0.
        var menu = Menu(("Selection2", 1));
        Run("tap SelectWatermelan");
        Assert.Equal(3, PlayerPrefs.GetInt("Ball"));
        Assert.True(!menu.SelectionMenu.activeSelf && menu.ModeMenu.activeSelf);
        Run("tap SelectPaper");
        Assert.Equal(0, PlayerPrefs.GetInt("Ball"));
    }

    [Fact]
    public void AFruitNotBoughtOpensItsPurchaseMenu()
    {
        var menu = Find<MainMenuScripts>();
        Run("tap SelectKiwi");
        Assert.True(menu.purchaseMenu[3].activeSelf && menu.SelectionMenu.activeSelf);
        // No Ball key is written at all, not even 0, when the fruit is not owned.
        Assert.False(Engine.Prefs.ContainsKey("Ball"));
    }

    [Fact]
    public void BuyingAFruitTakesItsPriceAndSelectsIt()
    {
        // 250 minus the 200 this fruit costs leaves the 50 checked below; buying also marks
        // Selection1 and selects Ball 2.
        var menu = Menu(("TotalScore", 250));
        Run("tap PurchseStrobary");
        Assert.Equal(50, PlayerPrefs.GetInt("TotalScore"));
        Assert.Equal("50", menu.scoreText.text);
        Assert.Equal(1, PlayerPrefs.GetInt("Selection1"));
        Assert.Equal(2, PlayerPrefs.GetInt("Ball"));
        Assert.False(menu.selectionPrize[1].enabled || menu.notEnoughMoneyMenu.activeSelf);
    }

    [Theory]
    [InlineData(99)]
    [InlineData(100)]
    public void TooLittleScoreOrExactlyThePriceBuysNothing(int score)
    {
        var menu = Menu(("TotalScore", score));
        Run("tap PurchaseApple");
        Assert.True(menu.notEnoughMoneyMenu.activeSelf);
        Assert.Equal(score, PlayerPrefs.GetInt("TotalScore"));
        Assert.False(Engine.Prefs.ContainsKey("Selection0"));
    }

    [Theory]
    [InlineData("ModeEasy", 0, 3.5f)]
    [InlineData("ModeMideum", 1, 2.7f)]
    [InlineData("ModeHard", 2, 1.8f)]
    public void AModeSetsTheWindDivision(string mode, int stored, float division)
    {
        Run("tap " + mode);
        Assert.Equal(stored, PlayerPrefs.GetInt("Mode"));
        Assert.Equal(division, StartLevel().windDivision);
    }

    [Fact]
    public void SoundOffAndOnAreStoredAndPauseAllSound()
    {
        Run("tap SoundOff");
        Assert.True(PlayerPrefs.GetInt("Sound") == 1 && AudioListener.pause);
        Run("tap SoundOn");
        Assert.True(PlayerPrefs.GetInt("Sound") == 0 && !AudioListener.pause);
    }

    [Fact]
    public void TheChosenRoomAndLevelLoadBehindTheLoadingPanel()
    {
        var menu = Find<MainMenuScripts>();
        // Right after the tap the loading panel shows some progress while scene 0 stays active;
        // scene 1 takes over only after 0.3 seconds.
        Run("tap Room 2", "tap Level 5", "tap LevelSelect");
        Assert.True(menu.loadingObj.activeSelf && menu.Loadingstatus.fillAmount > 0);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Run("wait 0.3");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.True(PlayerPrefs.GetInt("Room") == 2 && PlayerPrefs.GetInt("Level") == 5);
    }

    [Fact]
    public void QuitRateAndMoreGames()
    {
        Run("tap RateUS", "tap Games", "tap Yes");
        // Rate opens the store page for Application.identifier and Games opens a developer page,
        // each logged once; Yes quits.
        Assert.Equal(1, Said("store/apps/details?id=" + Application.identifier));
        Assert.Equal(1, Said("store/apps/developer?id="));
        Assert.True(Engine.Quit);
    }
}
