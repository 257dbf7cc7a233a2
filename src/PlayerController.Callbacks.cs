using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public partial class PlayerController : MonoBehaviour
{
    // Start comes first: default(PlayerState) is the tutorial state that HandleInput advances.
    public enum PlayerState
    {
        Start,
        Reloading,
        Playing,
        Dying,
        PreGameOver,
        GameOverShown,
        Continue
    }

    public void ScreenshowPlayer()
    {
        int skin = GameProgress.GetInstance().GetPlayerSkin();
        playerBody.GetComponent<SpriteRenderer>().sprite = playerBodySprites[skin];
        leftWheel.GetComponent<SpriteRenderer>().sprite = playerWheelSprites[skin];
        rightWheel.GetComponent<SpriteRenderer>().sprite = playerWheelSprites[skin];
    }

    public void ScreenUpgradeInit()
    {
        SetFormattedValue(fireSpeedPrice, GameProgress.GetInstance().GetFireSpeedPrice());
        SetFormattedValue(firePowerPrice, GameProgress.GetInstance().GetFirePowerPrice());
        SetFormattedValue(coinsRatePrice, GameProgress.GetInstance().GetCoinsRatePrice());
        SetFormattedValue(offlineEaringPrice, GameProgress.GetInstance().GetOfflineEarningPrice());
    }

    // Android's answer to isRewardReady("upgrade"): with a reward ready the upgrade buttons offer a video.
    public void rewardUpgradeCalledBack(string ready)
    {
        GameConfig.GetInstance().useRewardUpgrade = ready == "true";
        Texture icon = GameConfig.GetInstance().useRewardUpgrade ? watchVideo : coinImage;
        fireSpeedButton.GetComponentInChildren<RawImage>(true).texture = icon;
        firePowerButton.GetComponentInChildren<RawImage>(true).texture = icon;
        coinsRateButton.GetComponentInChildren<RawImage>(true).texture = icon;
        offlineEaringButton.GetComponentInChildren<RawImage>(true).texture = icon;
        if (!GameConfig.GetInstance().useRewardUpgrade)
        {
            ScreenUpgradeInit();
        }
    }

    // Android's answer to isRewardReady("continue").
    public void rewardContinueCalledBack(string ready)
    {
        if (ready == "true")
        {
            blinkCoroutine = StartCoroutine(continueButtonCounter());
        }
        else
        {
            ShowGameOverResults();
        }
    }

    public void RefreshSettings()
    {
        GameConfig.GetInstance().settingsOpen = false;
        if (GameProgress.GetInstance().IsAudioOn())
        {
            AudioManager.Instance.TurnOnAudio();
        }
        else
        {
            AudioManager.Instance.TurnOffAudio();
        }
    }

    // The no-ads button shows only while no-ads is not bought and the store offers it.
    public void RefreshExtraUi()
    {
        noadsButton.gameObject.SetActive(!GameProgress.GetInstance().HasNoAds() && IAPManager.Instance.HasNoAdsProduct());
    }

    public void BuySuccess(string key)
    {
        if (key == "noads")
        {
            GameProgress.GetInstance().SetNoAds("yes");
            RefreshExtraUi();
        }
        waitIAPPannel.SetActive(false);
    }

    public void BuyFailed()
    {
        waitIAPPannel.SetActive(false);
    }

    // The launcher body's recoil: down and back to where InitializeScreen found it.
    public void PlayRecoil()
    {
        Sequence recoil = DOTween.Sequence();
        recoil.Append(playerBody.transform.DOMoveY(bodyStartY - 0.05f, 0.04f));
        recoil.Append(playerBody.transform.DOMoveY(bodyStartY, 0.04f));
    }

    // Where InitializeScreen found the camera; each shake starts from there.
    Vector3 cameraRestPosition;

    public void ShakeCamera(float duration, float strength)
    {
        Camera.main.transform.DOKill();
        Camera.main.transform.position = cameraRestPosition;
        Camera.main.transform.DOShakePosition(duration, strength);
    }

    public void ShakeAndVibrate(float duration, float strength)
    {
        ShakeCamera(duration, strength);
        if (GameProgress.GetInstance().IsVibrateOn())
        {
            Handheld.Vibrate();
        }
    }

    // A game starts: the menu's top and bottom bars leave the screen.
    void HideMenuBars()
    {
        menuTopPannel.SetActive(false);
        menuBottonPannel.SetActive(false);
    }

    // The tutorial's own part of the menu shows for its steps.
    void ShowMenuTutorial()
    {
        menuTutorialPannel.SetActive(true);
    }

    // The upgrade buttons that HideMenuBars hid come back for the tutorial's upgrade step.
    void ShowUpgradeButtons()
    {
        menuBottonPannel.SetActive(true);
    }

    // Sets up the chosen skin's background: its stage, and for the skins with clouds two drifting clouds.
    IEnumerator CloudAnimation(int skin)
    {
        SkinAnimation.Instance.EnterStage();
        if (skin != 4 && skin != 5 && skin != 6 && skin != 7 && skin != 8 && skin != 9 && skin != 12)
        {
            float edge = screenHalfWidth + 1f;
            cloudObjectA = Instantiate(Clouds[0], new Vector3(-edge, screenTopY * 0.6f, 0), Quaternion.identity);
            cloudObjectB = Instantiate(Clouds[1], new Vector3(edge, screenTopY * 0.35f, 0), Quaternion.identity);
            cloudObjectA.GetComponent<SpriteRenderer>().sprite = cloudsSprites[skin];
            cloudObjectB.GetComponent<SpriteRenderer>().sprite = cloudsSprites[skin];
            cloudSequence = DOTween.Sequence();
            cloudSequence.Append(cloudObjectA.transform.DOMoveX(edge, 40f).SetEase(Ease.Linear));
            cloudSequence.Join(cloudObjectB.transform.DOMoveX(-edge, 40f).SetEase(Ease.Linear));
            // GameOver restarts the tweens of the objects tagged "Cloud".
            cloudSequence.SetLoops(-1).SetTarget(cloudObjectA.transform);
        }
        yield break;
    }

    IEnumerator coinShake(GameObject coin)
    {
        yield return null;
        coin.transform.DOShakeRotation(0.5f, new Vector3(0, 0, 30), 10, 90, true);
    }

    // A picked-up coin: its value shows where it was and floats up, and the coin goes.
    void ShowCoinValue(GameObject coin, int value)
    {
        coinValue.SetActive(true);
        coinValue.transform.position = coin.transform.position;
        coinValue.GetComponent<TextMesh>().text = "+" + value;
        valueSequence.Kill();
        valueSequence = DOTween.Sequence();
        valueSequence.Append(coinValue.transform.DOMoveY(coin.transform.position.y + 1f, 0.5f));
        valueSequence.AppendCallback(() => coinValue.SetActive(false));
        Destroy(coin);
    }
}
