/*
 * Builds the level-select scene: it opens the scene, puts each manager's component on a named
 * object, fills the fields that manager's code reads, and returns the scene so callers can reach
 * the managers directly. One coin label goes to the level browser and to both extra-coin managers,
 * so every change in coins shows on the same text. The level browser and the exit panel share one
 * loading object. The settings panel and the first extra-coin panel are handed their own objects
 * to show and hide.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Scenes;

/// <summary>
/// The level-select scene (build index 2): browse, buy and play the ten levels, settings, extra
/// coins, share and rate, exit.
/// </summary>
public class LevelSelectScene
{
    public soundManager sounds;
    public PlayerPrefsManager prefs;
    public levelsSelectedScript levels;
    public settingManager settings;
    public GetExtraCoinManager1 extraCoins;
    public GetExtraCoinManager canvas2ExtraCoins;
    public loadingScreen loading;
    public ShareAndRate share;
    public exitManager exit;

    /// <summary>
    /// Price of each level by index, with level 1 at index 0 and free. Buying level 2 needs more
    /// than 2000 coins: the buy test refuses exactly 2000 and takes 5000 down to 3000.
    /// </summary>
    static readonly int[] prices = { 0, 2000, 4000, 6000, 8000, 10000, 12000, 14000, 16000, 18000 };
    /// <summary>
    /// Road names run parallel to prices and distances, so all three tables need ten entries in the
    /// same level order; index 0 is what level 1 shows.
    /// </summary>
    static readonly string[] roads =
    {
        "City Loop", "Desert Highway", "Mountain Pass", "Harbour Drift", "Forest Trail",
        "Snow Circuit", "Canyon Run", "Night Boulevard", "Coastal Sprint", "Grand Track",
    };
    static readonly string[] distances = { "1.2 km", "1.5 km", "1.8 km", "2.0 km", "2.3 km", "2.6 km", "2.9 km", "3.2 km", "3.6 km", "4.0 km" };

    /// <summary>
    /// The named objects are created and wired before any frame runs, so each manager finds every
    /// field filled when it starts.
    /// </summary>
    public static LevelSelectScene Load()
    {
        Open("levelSelect");
        var scene = new LevelSelectScene();
        scene.sounds = Sounds();
        scene.prefs = Make<PlayerPrefsManager>("PlayerPrefsManager");
        scene.loading = Loading();

        var totalScoreTxt = Label("totalScoreTxt");
        var levels = scene.levels = Make<levelsSelectedScript>("levelsManager");
        // Build index the back button returns to; the play test expects BackBtn to load exactly
        // this index.
        levels.previousSceneIndexNo = 1;
        levels.LeftBtn = Make("LeftBtn");
        levels.RightBtn = Make("RightBtn");
        levels.NextBtn = Make("NextBtn");
        levels.BuyBtn = Make("BuyBtn");
        levels.lockImg = ImageObject("lockImg");
        levels.levelPricePanel = ImageObject("levelPricePanel");
        // nextBtn shows this loading object and sets its scene number to the chosen level plus 2,
        // so level 2 loads build index 4.
        levels.loadingPanel = scene.loading.gameObject;
        levels.level_price = prices;
        levels.levelPriceTxt = Label("levelPriceTxt");
        levels.totalScoreTxt = totalScoreTxt;
        levels.LevelName = Label("LevelName");
        // The clip is compared by reference: the level-select test expects the sound manager's
        // background source to play this very clip.
        levels.bg_sound_main = new AudioClip { name = "bg_sound_main" };
        levels.RoadImg = ImageObject("RoadImg").GetComponent<Image>();
        levels.TrackImg = ImageObject("TrackImg").GetComponent<Image>();
        // Range(1, 10) makes entry i − 1 the art named road i, so the level index that picks
        // prices and names also picks the road and track pictures.
        levels.road2D_imgs = Enumerable.Range(1, 10).Select(i => Art("road" + i)).ToArray();
        levels.track2D_imgs = Enumerable.Range(1, 10).Select(i => Art("track" + i)).ToArray();
        levels.roadName = Label("roadName");
        levels.DistanceTxt = Label("DistanceTxt");
        levels.road_name_arr = roads;
        levels.distance_arr = distances;

        // The pop-up canvas of the car-selection screen: its own extra-coins panel.
        var canvas2 = Make("canvas2");
        var extraCoinPanel2 = Make("getextraCoinPanel2");
        // This second manager lives on canvas2 and, after a watched ad or a cancel, hides both
        // canvas2 and its panel and resumes time.
        var coins2 = scene.canvas2ExtraCoins = canvas2.AddComponent<GetExtraCoinManager>();
        coins2.canvas2 = canvas2;
        coins2.getextraCoinPanel = extraCoinPanel2;
        coins2.totalScoreTxt = totalScoreTxt;

        var settings = scene.settings = Make<settingManager>("settingPanel");
        levels.settingPanel = settings.gameObject;
        // Both fields point at the panel's own object: settingBtn shows it and pauses time, and
        // closeBtn hides it while leaving canvas2 as it was.
        settings.settingPanel = settings.gameObject;
        settings.sensor_Btn = ImageObject("sensor_Btn");
        settings.steering_wheelBtn = ImageObject("steering_wheelBtn");
        settings.left_rightBtn = ImageObject("left_rightBtn");
        settings.sound_Btn = ImageObject("sound_Btn");
        settings.soundOnImg = ImageObject("soundOnImg");
        settings.soundOffImg = ImageObject("soundOffImg");
        settings.sensorBtn_selected = Art("sensorBtn_selected");
        settings.sensorBtn_unselected = Art("sensorBtn_unselected");
        settings.steeringwheel_selected = Art("steeringwheel_selected");
        settings.steeringwheel_unselected = Art("steeringwheel_unselected");
        settings.leftright_selected = Art("leftright_selected");
        settings.leftright_unselected = Art("leftright_unselected");
        settings.on_Img = Art("on_Img");
        settings.off_Img = Art("off_Img");
        settings.soundOn_selected = Art("soundOn_selected");
        settings.soundOn_unselected = Art("soundOn_unselected");
        settings.soundOff_selected = Art("soundOff_selected");
        settings.soundOff_unselected = Art("soundOff_unselected");
        settings.canvas2 = canvas2;

        var extraCoins = scene.extraCoins = Make<GetExtraCoinManager1>("getextraCoinPanel");
        extraCoins.getextraCoinPanel = extraCoins.gameObject;
        extraCoins.totalScoreTxt = totalScoreTxt;
        // getExtraCoinBtn opens this same object and pauses time; watchBtn adds 5000 coins, closes
        // it and resumes.
        levels.getExtraCoinPanel = extraCoins.gameObject;

        scene.share = Make<ShareAndRate>("shareAndRate");
        // Rating and sharing play this click source when pressed.
        scene.share.btn_clicked = scene.sounds.btnClicked;

        var exit = scene.exit = Make<exitManager>("exitPanel");
        exit.exitPanel = exit.gameObject;
        exit.loadingPanel = scene.loading.gameObject;
        // The exit button resets time scale and the race statics, then loads build index 0.
        exit.goToScene = 0;

        Activate(scene.loading.gameObject, levels.BuyBtn, levels.lockImg, canvas2, extraCoinPanel2,
            settings.gameObject, extraCoins.gameObject, exit.gameObject);
        return scene;
    }
}
