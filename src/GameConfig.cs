/*
 * Holds shared game settings and runtime flags in one object that GetInstance creates on first use
 * and then reuses. Callers read and write its public fields directly, so a value set anywhere is
 * seen by every later caller in the same run. StringTable reads languageFile from it, and
 * JavaCallBradge reads settingKind to decide what a finished rewarded ad pays for.
 */
using UnityEngine;

public class GameConfig
{
    public int playCount;
    public int bestScore;

    public bool soundOn;

    public bool vibrationOn;
    /// <summary>
    /// JavaCallBradge maps each value to a reward: First continues the run and starts the blink,
    /// Second collects the offline amount doubled, Third applies the rewarded upgrade, and Fourth
    /// claims double coins.
    /// </summary>
    public enum SettingKind
    {
        First,
        Second,
        Third,
        Fourth
    }

    /// <summary>
    /// Defaults to First, the enum's zero value, so a rewarded callback that arrives before
    /// anything sets this runs the continue path.
    /// </summary>
    public GameConfig.SettingKind settingKind;
    public bool tutorialDone;

    public bool adsAllowed;
    public bool adsRoundReached;
    public float adsRoundCount;
    public float adsTimer;

    public string adAppId = "YOUR_AD_APP_ID";

    public string adUnitId1 = string.Empty;
    public string adUnitId2 = "YOUR_AD_UNIT_ID_2";

    public string adUnitId3 = "YOUR_AD_UNIT_ID_3";
    public string adUnitId4 = string.Empty;

    public string adUnitId5 = string.Empty;
    public string adUnitId6 = "YOUR_AD_UNIT_ID_6";
    public string adUnitId7 = string.Empty;

    public bool firstLaunch = true;
    public string sceneName = "Home";
    private static GameConfig instance = null;

    /// <summary>
    /// The object is created only once, on the first call, and the same one is returned afterwards.
    /// </summary>
    public static GameConfig GetInstance()
    {
        if (instance == null)
        {
            instance = new GameConfig();
        }

        return instance;
    }

    public int maxCount = 2;
    public string networkAppId = "YOUR_NETWORK_APP_ID";
    public string networkPlacementId = "YOUR_NETWORK_PLACEMENT_ID";
    public float adDelay = 7f;

    /// <summary>
    /// This is the Resources path StringTable loads. Set it before the first
    /// StringTable.GetInstance access, because the table is built only once.
    /// </summary>
    public string languageFile = string.Empty;
    public bool stateFlag2;
    public bool stateFlag3;
    public bool stateFlag1;
    public bool showGuide;

    public int guideStep;
    public bool stateFlag4;

    public Vector3 savedPosition;

    public bool continueUsed;
    public int ballSortingOrder;
    public float sessionTop;
    public bool settingsOpen;
    public bool useRewardUpgrade;
    public bool rankPageOpen;
    public float recoverTime;
    public float timealready;
}
