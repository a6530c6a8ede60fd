/*
 * Checks the level-select scene against saved preferences: first-launch defaults, browsing the ten
 * levels, buying, playing and loading, settings, extra coins, sharing and rating, exiting, and the
 * sound manager. Each test builds the scene through Menu and calls the managers' button methods as
 * a touch would. It then reads PlayerPrefs, labels, active flags, Time.timeScale and the active
 * scene, running Engine.Frames wherever a coroutine or scene load finishes later.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelSelectTests : GameTest
{
    [Fact]
    public void FirstLaunchWritesEachMissingDefaultAndKeepsSavedOnes()
    {
        // An empty store gets every default written: sound 1, level 1 chosen and bought, controls
        // 3, car 1 bought, camera 3, model 1, zero coins, and a best-score key for each level.
        Menu();
        Assert.Equal(0f, PlayerPrefs.GetFloat("TotalScore"));
        Assert.All(Enumerable.Range(1, 10), i => Assert.True(PlayerPrefs.HasKey("bestScoreLevel" + i)));
        Assert.Equal(new[] { 1, 1, 1, 3, 1, 3, 1 },
            new[] { "sound", "LevelNo", "Level_Buyed", "CarControls", "Car_Buyed", "cameraNo", "CarModelNo" }.Select(PlayerPrefs.GetInt));

        // Values already saved must survive the scene starting a second time.
        PlayerPrefs.SetFloat("TotalScore", 700);
        PlayerPrefs.SetInt("LevelNo", 4);
        PlayerPrefs.SetInt("sound", 0);
        PlayerPrefs.SetInt("CarModelNo", 3);
        Menu();
        Assert.Equal(700f, PlayerPrefs.GetFloat("TotalScore"));
        Assert.Equal(new[] { 4, 0, 3 }, new[] { "LevelNo", "sound", "CarModelNo" }.Select(PlayerPrefs.GetInt));
    }

    [Fact]
    public void ArrowsBrowseTheTenLevelsAndHideAtTheEnds()
    {
        PlayerPrefs.SetFloat("TotalScore", 250);
        var menu = Menu();
        var levels = menu.levels;
        // Level 1 shows index 0 of every table, so it is free and shows City Loop, 1.2 km, road1
        // and track1. The left arrow is hidden at the first level.
        Assert.Equal(new[] { "Level1", "0", "250", "City Loop", "1.2 km", "road1", "track1" },
            new[] { levels.LevelName.text, levels.levelPriceTxt.text, levels.totalScoreTxt.text, levels.roadName.text,
                levels.DistanceTxt.text, levels.RoadImg.sprite.name, levels.TrackImg.sprite.name });
        Assert.False(levels.LeftBtn.activeSelf);
        Assert.True(levels.RightBtn.activeSelf);
        Assert.Same(levels.bg_sound_main, menu.sounds.bg.clip);
        Assert.True(menu.sounds.bg.isPlaying);

        // Nine right presses from level 1 reach level 10, the last, where the right arrow hides;
        // one left press brings it back.
        for (int i = 0; i < 9; i++) levels.levelChangeBtnRight();
        Assert.Equal(new[] { "Level10", "18000", "Grand Track", "road10" },
            new[] { levels.LevelName.text, levels.levelPriceTxt.text, levels.roadName.text, levels.RoadImg.sprite.name });
        Assert.False(levels.RightBtn.activeSelf);
        Assert.True(levels.LeftBtn.activeSelf);

        levels.levelChangeBtnLeft();
        Assert.Equal("Level9", levels.LevelName.text);
        Assert.True(levels.RightBtn.activeSelf);
        Assert.True(menu.sounds.btnClicked.isPlaying);
    }

    [Fact]
    public void BuyingTakesThePriceOnlyWhenTheCoinsExceedIt()
    {
        // Coins equal to the 2000 price are refused, because buying needs more than the price.
        PlayerPrefs.SetFloat("TotalScore", 2000);
        var levels = Menu().levels;
        levels.levelChangeBtnRight();
        levels.buy_level();
        Assert.Equal(2000f, PlayerPrefs.GetFloat("TotalScore"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level_Buyed"));

        // 5000 − 2000 leaves 3000. Level_Buyed rises to 2, and index 1 of the bought flags, which
        // is level 2, is set.
        PlayerPrefs.SetFloat("TotalScore", 5000);
        levels.buy_level();
        Assert.Equal(3000f, PlayerPrefs.GetFloat("TotalScore"));
        Assert.Equal("3000", levels.totalScoreTxt.text);
        Assert.Equal(2, PlayerPrefs.GetInt("Level_Buyed"));
        Assert.True(Constant.level_buyed[1]);
    }

    [Fact]
    public void PlayLoadsTheLevelsSceneAndBackThePreviousOne()
    {
        var menu = Menu();
        // Level 2 is chosen, so its scene is build index 2 + 2 = 4.
        menu.levels.levelChangeBtnRight();
        menu.levels.nextBtn();
        Assert.True(menu.loading.gameObject.activeSelf);
        Assert.Equal(4, menu.loading.scene_no);

        menu.levels.BackBtn();
        Assert.Equal(menu.levels.previousSceneIndexNo, menu.loading.scene_no);
    }

    [Fact]
    public void LoadingScreenFollowsTheAsyncLoadThenTheSceneIsActive()
    {
        var menu = Menu();
        // Scene 5 is loaded by setting it directly. The slider reports a third per frame, and the
        // scene becomes active only on the frame after it reaches 1, when level-select objects
        // such as the sound manager are gone.
        menu.loading.scene_no = 5;
        menu.loading.gameObject.SetActive(true);
        var shown = Enumerable.Range(0, 4).Select(_ => { Engine.Frames(1); return menu.loading.slider.value; }).ToArray();
        Assert.Equal(new[] { 0f, 0.333f, 0.667f, 1f }, shown.Select(v => (float)System.Math.Round(v, 3)));
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);

        Engine.Frames(1);
        Assert.Equal(5, SceneManager.GetActiveScene().buildIndex);
        Assert.Null(GameObject.Find("soundManager"));
    }

    [Theory]
    [InlineData(1, 0, "sensorBtn_selected", "off_Img")]
    [InlineData(2, 1, "steeringwheel_selected", "on_Img")]
    [InlineData(3, 1, "leftright_selected", "on_Img")]
    public void SettingsOpenPausedShowingTheSavedControlsAndSound(int controls, int sound, string selected, string soundSprite)
    {
        // Each saved control scheme selects exactly one of the three control sprites, and a saved
        // sound of 0 shows the off image. Opening settings pauses time without changing the saved
        // scheme.
        PlayerPrefs.SetInt("CarControls", controls);
        PlayerPrefs.SetInt("sound", sound);
        var menu = Menu();
        menu.levels.settingBtn();
        var settings = menu.settings;
        Assert.Equal(0f, Time.timeScale);
        Assert.True(settings.settingPanel.activeSelf);
        var shown = new[] { settings.sensor_Btn, settings.steering_wheelBtn, settings.left_rightBtn }
            .Select(b => b.GetComponent<Image>().sprite.name).ToArray();
        Assert.Equal(selected, Assert.Single(shown, name => !name.EndsWith("unselected")));
        Assert.Equal(soundSprite, settings.sound_Btn.GetComponent<Image>().sprite.name);
        Assert.Equal(controls, PlayerPrefs.GetInt("CarControls"));
    }

    [Fact]
    public void SettingsButtonsSaveControlsMuteAndRestoreSoundAndClose()
    {
        var menu = Menu();
        menu.levels.settingBtn();
        Engine.Frames(1);
        var settings = menu.settings;
        // Each control button saves its scheme at once: wheel 2, tilt 1, arrows 3.
        settings.SteeringWheelBtn();
        Assert.Equal(2, PlayerPrefs.GetInt("CarControls"));
        settings.sensorBtn();
        Assert.Equal(1, PlayerPrefs.GetInt("CarControls"));
        settings.LeftRightBtn();
        Assert.Equal(3, PlayerPrefs.GetInt("CarControls"));

        var s = menu.sounds;
        var sources = new[] { s.bg, s.engin, s.skid, s.crash, s.btnClicked };
        // The sound button toggles. Off saves 0 and zeroes all five sources; on saves 1 and
        // restores 0.7, 1, 0.4, 0.5 and 0.5 for bg, engine, skid, crash and click.
        settings.soundBtn();
        Assert.Equal(0, PlayerPrefs.GetInt("sound"));
        Assert.All(sources, source => Assert.Equal(0f, source.volume));
        settings.soundBtn();
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        Assert.Equal(new[] { 0.7f, 1f, 0.4f, 0.5f, 0.5f }, sources.Select(source => source.volume));

        // Closing settings resumes time but leaves canvas2 as it was.
        settings.canvas2.SetActive(true);
        settings.closeBtn();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(settings.settingPanel.activeSelf);
        Assert.True(settings.canvas2.activeSelf);
    }

    [Fact]
    public void ExtraCoinsButtonOpensThePanelAndAWatchedAdAddsFiveThousandOnce()
    {
        var menu = Menu();
        var panel = menu.levels.getExtraCoinPanel;
        // Opening the panel pauses time. A watched ad adds 5000, refreshes the label, closes the
        // panel and resumes time.
        menu.levels.getExtraCoinBtn();
        Assert.True(panel.activeSelf);
        Assert.Equal(0f, Time.timeScale);

        menu.extraCoins.watchBtn();
        Assert.Equal(5000f, PlayerPrefs.GetFloat("TotalScore"));
        Assert.Equal("5000", menu.levels.totalScoreTxt.text);
        Assert.False(panel.activeSelf);
        Assert.Equal(1f, Time.timeScale);

        // A second ad pays again: 5000 + 5000 = 10000.
        menu.levels.getExtraCoinBtn();
        menu.extraCoins.watchBtn();
        Assert.Equal(10000f, PlayerPrefs.GetFloat("TotalScore"));

        menu.levels.getExtraCoinBtn();
        // Cancel closes the panel and resumes time without paying.
        menu.extraCoins.CancelOrCloseBtn();
        Assert.False(panel.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(10000f, PlayerPrefs.GetFloat("TotalScore"));

        // A watched ad in the scene loaded again pays only its own manager.
        menu = Menu();
        menu.extraCoins.watchBtn();
        Assert.Equal(15000f, PlayerPrefs.GetFloat("TotalScore"));
    }

    [Fact]
    public void SecondCoinManagerAddsFiveThousandAndClosesItsCanvas()
    {
        // This manager hides canvas2 along with its panel, both after paying and on cancel, and
        // resumes time either way.
        var coins = Menu().canvas2ExtraCoins;
        coins.canvas2.SetActive(true);
        coins.getextraCoinPanel.SetActive(true);
        Time.timeScale = 0;
        coins.watchBtn();
        Assert.Equal(5000f, PlayerPrefs.GetFloat("TotalScore"));
        Assert.Equal("5000", coins.totalScoreTxt.text);
        Assert.False(coins.canvas2.activeSelf || coins.getextraCoinPanel.activeSelf);
        Assert.Equal(1f, Time.timeScale);

        coins.canvas2.SetActive(true);
        Time.timeScale = 0;
        coins.CancelOrCloseBtn();
        Assert.False(coins.canvas2.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(5000f, PlayerPrefs.GetFloat("TotalScore"));
    }

    const string storePage = "https://play.google.com/store/apps/details?id=com.example.driftracing";

    [Fact]
    public void RateOpensTheStorePageAndShareSendsTextThroughAChooser()
    {
        var menu = Menu();
        // Rating opens the store page for Application.identifier and plays the click.
        menu.share.rateClicked();
        Assert.Equal(storePage, Application.lastOpenedURL);
        Assert.True(menu.sounds.btnClicked.isPlaying);

        // Sharing starts its activity only after a frame: none right after the call, then one
        // chooser. The chooser wraps a plain-text send intent whose text ends with a newline and
        // the store page.
        menu.share.OnAndroidTextSharingClick();
        Assert.Empty(AndroidDevice.startedActivities);
        Engine.Frames(1);
        var chooser = Assert.Single(AndroidDevice.startedActivities).fields;
        Assert.Equal("android.intent.action.CHOOSER", chooser["action"]);
        Assert.Equal("Share Via", chooser["android.intent.extra.TITLE"]);
        var intent = ((AndroidJavaObject)chooser["android.intent.extra.INTENT"]).fields;
        Assert.Equal("android.intent.action.SEND", intent["action"]);
        Assert.Equal("text/plain", intent["type"]);
        Assert.Equal("This Game is Owsome", intent["android.intent.extra.SUBJECT"]);
        Assert.EndsWith("\n" + storePage, (string)intent["android.intent.extra.TEXT"]);
    }

    [Fact]
    public void FacebookShareGoesToTheAppOrToTheWebSharerWhenItIsMissing()
    {
        var menu = Menu();
        // With the app's package not installed, sharing opens the web sharer for the store page.
        // Once the package is listed, an intent to that package carries the page and no URL is
        // opened.
        menu.share.FB();
        Assert.Empty(AndroidDevice.startedActivities);
        Assert.Equal("https://www.facebook.com/sharer/sharer.php?u=" + storePage, Application.lastOpenedURL);

        // Clearing the URL lets the null check below prove that the app path opened none.
        Application.lastOpenedURL = null;
        AndroidDevice.installedPackages.Add("com.facebook.katana");
        menu.share.FB();
        var intent = Assert.Single(AndroidDevice.startedActivities).fields;
        Assert.Equal("com.facebook.katana", intent["package"]);
        Assert.Equal(storePage, intent["android.intent.extra.TEXT"]);
        Assert.Null(Application.lastOpenedURL);
    }

    [Fact]
    public void ExitPanelCancelsOrLeavesWithTheRaceStaticsReset()
    {
        var menu = Menu();
        var exit = menu.exit;
        exit.exitPanel.SetActive(true);
        Time.timeScale = 0;
        // Cancel hides the panel and resumes time.
        exit.cancelBtn();
        Assert.False(exit.exitPanel.activeSelf);
        Assert.Equal(1f, Time.timeScale);

        Time.timeScale = 0;
        Constant.TimerValue = true;
        Constant.drift_points = 40;
        // Leaving resets time, the timer flag and drift points, and scene goToScene is active
        // within five frames.
        exit.exitBtn();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Constant.TimerValue);
        Assert.Equal(0, Constant.drift_points);
        Engine.Frames(5);
        Assert.Equal(exit.goToScene, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void SoundManagerClicksAndASavedSoundOfZeroMutesAtStart()
    {
        var s = Menu().sounds;
        // The music source plays at 0.7 by default.
        s.btnClickedFun();
        Assert.True(s.btnClicked.isPlaying);
        Assert.Equal(0.7f, s.bg.volume);

        // A saved sound of 0 mutes all five sources as soon as a race scene starts.
        PlayerPrefs.SetInt("sound", 0);
        s = Race().sounds;
        Assert.All(new[] { s.bg, s.engin, s.skid, s.crash, s.btnClicked }, source => Assert.Equal(0f, source.volume));
    }
}
