using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public partial class PlayerController : MonoBehaviour
{
    private Vector3 startPosition;
    public float playerMoveDuration;
    private float screenHalfWidth;
    private float screenTopY;
    public float fireSpeed;
    public GameObject[] balls;
    public GameObject[] balls2;
    private GameObject activeBall;
    private int launchSide;

    //menu pannel
    public GameObject MenuPannel;
    public GameObject GameOverPannel;
    public GameObject PlayPannel;
    public GameObject TutorialPannel;
    //game param
    private float currentScore;
    public Text PlayingScore;
    public Text GameOverScore;
    public Text GameOverBestScore;
    public Text coinText;
    public Sprite[] sprites;
    public Sprite[] sprites2;
    public GameObject quad;
    private float bodyStartY;
    private int coinsCollected;
    private int coinsToSpawn;
    private float playTime;
    AndroidJavaClass unityPlayerClass;
    AndroidJavaObject adsBridge;
    string skinName;
    string lastMessage;

    public PlayerState status;
    public GameObject quitPannel;
    public GameObject achivementPannel;
    public Image skinImage;
    public Text achivementDescribe;
    public Canvas PlayCanvas;
    public Button continuButton;
    public Text counter;
    private Coroutine blinkCoroutine;
    public Text tapToSkip;
    public RawImage bonusPanel;
    public Text bonusCoinsText;

    private Coroutine autoReturnCoroutine;
    public Text fingerTutorialText;
    public Text upgradeTutorialText;
    public Text tapTutorialText;
    private int tutorialStep;
    
    //Tutorial
    public GameObject tutorialMask1;
    public GameObject tutorialMask2;
    public GameObject tutorialMask3;
    public GameObject tutorialMask4;
    public RawImage fingerTutorialImage;
    public RawImage upgradeTutorialImage;
    public RawImage fireTutorial;

    public Text offlineCoin;
    public GameObject offlinePannel;
    public Button offlineDoubleButton;
    private int offlineReward;
    private float fireTimer;
    Sequence moveSequence;
    private GameObject secondBall;
    private GameObject firstBall;
    private GameObject spawnedCoin;

    public GameObject[] coinsObjs;
    public GameObject[] fires;
    public Text fireSpeedValue;
    public Text firePowerValue;
    public Text coinsRateValue;
    public Text offlineEaringValue;

    public Text fireSpeedPrice;
    public Text firePowerPrice;
    public Text coinsRatePrice;
    public Text offlineEaringPrice;

    public Button fireSpeedButton;
    public Button firePowerButton;
    public Button coinsRateButton;
    public Button offlineEaringButton;

    public Button audioButton;
    public Button noadsButton;
    public Sprite audioOn;
    public Sprite audioOff;
    public Sprite vibrateOn;
    public Sprite vibrateOff;
    private string pendingUpgrade;
    public Button vibrateButton;
    public Button settingButton;
    public Button settingBGButton;

    public Slider SkinProgressSlider;
    public Slider PlayerSkinProgressSlider;
    public RawImage skinInfo;
    public RawImage playerSkinInfo;

    bool isBlinking;
    float blinkTimer;
    int blinkStep;

    public Text bestScoreOrange;
    public Text besScorePurple;
    public Text bestScoreBlue;
    public Text bestScoreYellow;

    public Texture watchVideo;
    public Texture coinImage;

    public RawImage finger;
    public Text tutorial;
    public GameObject playerBody;
    public GameObject leftWheel;
    public GameObject rightWheel;
    private Sequence fingerTween;
    private Sequence bodySequence;
    private Sequence leftWheelSequence;
    Sequence rightWheelSequence;
    Sequence cloudSequence;

    public GameObject coinValue;
    private Sequence valueSequence;
    public GameObject[] Clouds;
    public Sprite[] cloudsSprites;
    private GameObject cloudObjectA;
    private GameObject cloudObjectB;
    private GameObject waitSpinner;

    public GameObject waitIAPPannel;
    public GameObject playerSkinPannel;
    public Toggle randomPlayerSkinToggle;
    public Text unLockedPlayerSkinNum;
    public Button[] playerSkins;
    public Sprite[] playerSprites;
    public Sprite[] playerBodySprites;
    public Sprite[] playerWheelSprites;
    public Button unLockPlayerButton;
    public int playerSelectTag;
    public Text playerPrice;
    public RawImage selectPlayerEdge;
    private string selectedSkinKey;
    public Button[] skins;
    public RawImage selectEdge;
    public Sprite[] skinSprites;
    public Sprite lockedSprite;
    public GameObject skinPannel;
    public Material[] skinMaterials;
    public Text unLockedNum;
    public Toggle randomToggle;
    public Text swipTutorialText;
    public Text replayText;
    public GameObject progressPannel;
    public Image progressImage;
    public Text progressText;
    public Text progressTitle;
    public Slider progressSlider;
    public GameObject menuTopPannel;
    public GameObject menuBottonPannel;
    public GameObject menuTutorialPannel;
    public GameObject devPannel;
    public List<int> sortingOrder = new List<int>();

    private string iosCallbackMethod = "CallFromIOS";

#if UNITY_ANDROID
    void Awake()
    {
        unityPlayerClass = new AndroidJavaClass("net.sellania.game.ballbattle.ui.UnityPlayerActivity");
        adsBridge = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");

        Debug.Log("system language " + Application.systemLanguage);

        if (Application.systemLanguage == SystemLanguage.Chinese ||
            Application.systemLanguage == SystemLanguage.ChineseSimplified ||
            Application.systemLanguage == SystemLanguage.ChineseTraditional)
        {
            GameConfig.GetInstance().languageFile = "Chinese";
        }
        else if (Application.systemLanguage == SystemLanguage.French)
        {
            GameConfig.GetInstance().languageFile = "French";
        }
        else if (Application.systemLanguage == SystemLanguage.Portuguese)
        {
            GameConfig.GetInstance().languageFile = "Portuguese";
        }
        else if (Application.systemLanguage == SystemLanguage.Indonesian)
        {
            GameConfig.GetInstance().languageFile = "Indonesian";
        }
        else if (Application.systemLanguage == SystemLanguage.Korean)
        {
            GameConfig.GetInstance().languageFile = "Korean";
        }
        else if (Application.systemLanguage == SystemLanguage.Arabic)
        {
            GameConfig.GetInstance().languageFile = "Arabic";
        }
        else
        {
            GameConfig.GetInstance().languageFile = "English";
        }
    }

#endif

    void Start()
    {
        Debug.Log("#####start");
        InitializeScreen();
        CheckAchievements();
        ApplyStatePanels();
    }

    void Update()
    {
        HandleInput();
        ReleaseKinematicBalls();
        if (status == PlayerState.Continue)
        {
            UpdateBlink();
        }
        coinsToSpawn = (int)Math.Floor(playTime * 0.0667 + 1);
        if (coinsToSpawn >= 3)
        {
            coinsToSpawn = 3;
        }
        playTime += Time.deltaTime;
    }



    void OnApplicationFocus(bool hasFocus)
    {
    }
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            string timeStamp = GameProgress.GetInstance().GetUnixTimeNow();
            GameProgress.GetInstance().SetTimeStamp(timeStamp);
        }
    }
    public void InitializeScreen()
    {
        screenHalfWidth = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x;
        screenTopY = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0)).y;
        GameConfig.GetInstance().rankPageOpen = false;
        ScreenshowPlayer();
        ScreenUpgradeInit();
        if (GameProgress.GetInstance().IsTutorialComplete())
        {
            status = PlayerState.Reloading;
        }
        else
        {
            status = PlayerState.Start;
        }

        currentScore = 0;
        coinsToSpawn = 0;
        GameConfig.GetInstance().recoverTime = 0;
        bodyStartY = playerBody.transform.position.y;
        GameConfig.GetInstance().timealready = 0;
        GameConfig.GetInstance().continueUsed = false;
        cameraRestPosition = Camera.main.transform.position;
        coinsCollected = 0;

        StartCoroutine(CloudAnimation(GameProgress.GetInstance().GetSkin()));
        
    }
    public void ShowQuitPanel()
    {
        quitPannel.SetActive(true);
    }

    public void quitOkClick()
    {
        Application.Quit();
    }
    public void quitCancelClick()
    {
        quitPannel.SetActive(false);
    }
    public void CheckAchievements()
    {
        for (int i = 0; i < skinMaterials.Length; i++)
        {
            if (!GameProgress.GetInstance().IsSkinUnlocked(i))
            {
                if (i == 1)
                {
                    if (GameProgress.GetInstance().GetGamesNum() >= 5)
                    {
                        ShowAchievement(1, StringTable.GetInstance.GetText("Play5Games"));
                        GameProgress.GetInstance().Set5Games();
                        GameProgress.GetInstance().UnlockSkin(1);
                        GameProgress.GetInstance().AddLockedSkinNum(1);
                        GameProgress.GetInstance().UnlockNewSkin(1);
                    }
                }
                else if (i == 2)
                {
                    if (GameProgress.GetInstance().GetGamesNum() >= 25)
                    {
                        ShowAchievement(2, StringTable.GetInstance.GetText("Play25Games"));
                        GameProgress.GetInstance().Set25Games();
                        GameProgress.GetInstance().UnlockSkin(2);
                        GameProgress.GetInstance().AddLockedSkinNum(1);
                        GameProgress.GetInstance().UnlockNewSkin(2);
                    }
                }
                else if (i == 3)
                {
                    if (GameProgress.GetInstance().GetBestScore() >= 1000)
                    {
                        ShowAchievement(3, StringTable.GetInstance.GetText("Get1000Scores"));
                        GameProgress.GetInstance().Set1000ScoreReached();
                        GameProgress.GetInstance().UnlockSkin(3);
                        GameProgress.GetInstance().AddLockedSkinNum(1);
                        GameProgress.GetInstance().UnlockNewSkin(3);
                    }
                }
                else if (i == 4)
                {
                    if (GameProgress.GetInstance().GetFireSpeed() >= 50)
                    {
                        ShowAchievement(4, StringTable.GetInstance.GetText("UpGradeFireSpeedTo50"));
                        GameProgress.GetInstance().Set50Bps();
                        GameProgress.GetInstance().UnlockSkin(4);
                        GameProgress.GetInstance().AddLockedSkinNum(1);
                        GameProgress.GetInstance().UnlockNewSkin(4);
                    }
                }
                else if (i == 5)
                {
                    if (GameProgress.GetInstance().GetFirePower() >= 300)
                    {
                        ShowAchievement(5, StringTable.GetInstance.GetText("UpgradeFirePowerTo300"));
                        GameProgress.GetInstance().Set300Power();
                        GameProgress.GetInstance().UnlockSkin(5);
                        GameProgress.GetInstance().AddLockedSkinNum(1);
                        GameProgress.GetInstance().UnlockNewSkin(5);
                    }
                }
                else if (i == 6)
                {
                    if (GameProgress.GetInstance().GetBlastBallNum() >= 1000)
                    {
                        ShowAchievement(6, StringTable.GetInstance.GetText("Blast1000Balls"));
                        GameProgress.GetInstance().Set1000BallsBlast();
                        GameProgress.GetInstance().UnlockSkin(6);
                        GameProgress.GetInstance().AddLockedSkinNum(1);
                        GameProgress.GetInstance().UnlockNewSkin(6);
                    }
                }
                else if (i == 7)
                {
                    if (GameProgress.GetInstance().GetCoinsRate() >= 500)
                    {
                        ShowAchievement(7, StringTable.GetInstance.GetText("UpgradeCoinTo500"));
                        GameProgress.GetInstance().Set500Coins();
                        GameProgress.GetInstance().UnlockSkin(7);
                        GameProgress.GetInstance().AddLockedSkinNum(1);
                        GameProgress.GetInstance().UnlockNewSkin(7);
                    }
                }
                else if (i == 8)
                {
                    if (GameProgress.GetInstance().GetBlastBallNum() >= 10000)
                    {
                        ShowAchievement(8, StringTable.GetInstance.GetText("Blast10000Balls"));
                        GameProgress.GetInstance().Set10000BallsBlast();
                        GameProgress.GetInstance().UnlockSkin(8);
                        GameProgress.GetInstance().AddLockedSkinNum(1);
                        GameProgress.GetInstance().UnlockNewSkin(8);
                    }
                }
                else if (i == 9)
                {
                    if (GameProgress.GetInstance().GetBestScore() >= 25000)
                    {
                        ShowAchievement(9, StringTable.GetInstance.GetText("Get25000Scores"));
                        GameProgress.GetInstance().Set25000Score();
                        GameProgress.GetInstance().UnlockSkin(9);
                        GameProgress.GetInstance().AddLockedSkinNum(1);
                        GameProgress.GetInstance().UnlockNewSkin(9);
                    }
                }
                else if (i == 10)
                {
                    if (GameProgress.GetInstance().GetBestScore() >= 50000)
                    {
                        ShowAchievement(10, StringTable.GetInstance.GetText("Get50000Scores"));
                        GameProgress.GetInstance().Set50000Score();
                        GameProgress.GetInstance().UnlockSkin(10);
                        GameProgress.GetInstance().AddLockedSkinNum(1);
                        GameProgress.GetInstance().UnlockNewSkin(10);
                    }
                }
                else if (i == 11)
                {
                    if (GameProgress.GetInstance().GetGamesNum() >= 100)
                    {
                        ShowAchievement(11, StringTable.GetInstance.GetText("Play100Games"));
                        GameProgress.GetInstance().Set100Games();
                        GameProgress.GetInstance().UnlockSkin(11);
                        GameProgress.GetInstance().AddLockedSkinNum(1);
                        GameProgress.GetInstance().UnlockNewSkin(11);
                    }
                }
                else if (i == 12)
                {
                    if (GameProgress.GetInstance().GetCheckedNum() >= 2)
                    {
                        ShowAchievement(12, StringTable.GetInstance.GetText("Checked2Days"));
                        GameProgress.GetInstance().Set1Day();
                        GameProgress.GetInstance().UnlockSkin(12);
                        GameProgress.GetInstance().AddLockedSkinNum(1);
                        GameProgress.GetInstance().UnlockNewSkin(12);
                    }
                }
                else if (i == 13)
                {
                    if (GameProgress.GetInstance().GetCheckedNum() >= 3)
                    {
                        ShowAchievement(13, StringTable.GetInstance.GetText("Checked3Days"));
                        GameProgress.GetInstance().Set3Days();
                        GameProgress.GetInstance().UnlockSkin(13);
                        GameProgress.GetInstance().AddLockedSkinNum(1);
                        GameProgress.GetInstance().UnlockNewSkin(13);
                    }
                }
                else if (i == 14)
                {
                    if (GameProgress.GetInstance().GetCheckedNum() >= 7)
                    {
                        ShowAchievement(14, StringTable.GetInstance.GetText("Checked7Days"));
                        GameProgress.GetInstance().Set7Days();
                        GameProgress.GetInstance().UnlockSkin(14);
                        GameProgress.GetInstance().AddLockedSkinNum(1);
                        GameProgress.GetInstance().UnlockNewSkin(14);
                    }
                }
            }
        }
    }

    public void ShowAchievement(int index, String description)
    {
        achivementPannel.SetActive(true);
        Vector3 pos = Camera.main.ScreenToWorldPoint(achivementPannel.GetComponentInChildren<RawImage>().transform.position);
        ParticleManager.Instance.PlayAchievementEffect(pos);
        
        skinImage.sprite = skinSprites[index];
        achivementDescribe.text = description;
    }

    public void AchivementPannelCloseClick()
    {
        achivementPannel.SetActive(false);
        ParticleManager.Instance.StopAchievementEffect();
    }
}
