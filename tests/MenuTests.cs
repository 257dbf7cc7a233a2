/*
 * Checks the menu's features against saved progress: coin and ad upgrades, the offline reward,
 * daily check-ins with skin unlocks, the settings slide-out, the quit dialog, the no-ads purchase
 * and coin formatting. Tests set values in GameProgress before a Launch and read them back after
 * script lines, so the prefs file carries state from one launch to the next within a test, while
 * the game's static state is built afresh each time.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void UpgradesWithCoinsFollowThePriceCurveAndNeedEnoughCoins()
    {
        // With 9 coins the first two upgrades cost 2 coins together, leaving 7; the next fire
        // speed price is then 8, so the third upgrade is refused and nothing changes.
        LaunchMenu(9);
        Run("send Player upgradeFireSpeed");
        Assert.Equal(2, Progress.GetFireSpeed());
        Assert.Equal("2 shots/s", Player.fireSpeedValue.text);
        Assert.Equal("8", Player.fireSpeedPrice.text);
        Run("send Player upgradeFirePower");
        Assert.Equal(20, Progress.GetFirePower());
        Assert.Equal("8", Player.firePowerPrice.text);
        Assert.Equal("7", Player.coinText.text);
        Run("send Player upgradeFireSpeed");
        Assert.Equal(2, Progress.GetFireSpeed());
        Assert.Equal(7, Progress.GetCurrentCoins());
    }

    [Fact]
    public void AnUpgradeByAdRaisesTheLevelWithoutCoins()
    {
        LaunchMenu();
        Assert.Contains("android> isRewardReady(upgrade)", Output);
        // A ready reward ad swaps the coins-rate button's picture for the video icon; pressing the
        // button starts the ad and puts the coin picture back.
        Run("send Player rewardUpgradeCalledBack true");
        Assert.Same(Player.watchVideo, Player.coinsRateButton.GetComponentInChildren<RawImage>().texture);
        Run("send Player upgradeCoinsRate");
        Assert.Contains("android> showReward(ad_reward_upgrade_show, ad_reward_upgrade_click)", Output);
        Assert.Same(Player.coinImage, Player.coinsRateButton.GetComponentInChildren<RawImage>().texture);
        Assert.Equal(10, Progress.GetCoinsRate());
        // The level rises from 10 to 20 only once the end of the ad is delivered, and no coins are
        // spent.
        Run("send JavaCallBradge HandleJavaCall");
        Assert.Equal(20, Progress.GetCoinsRate());
        Assert.Equal("8", Player.coinsRatePrice.text);
        Assert.Equal(0, Progress.GetCurrentCoins());

        Run("tap 270 480", "send Player rewardUpgradeCalledBack true");
        // The true argument lets the search include inactive children.
        Assert.Same(Player.watchVideo, Player.coinsRateButton.GetComponentInChildren<RawImage>(true).texture);
    }

    /// <summary>
    /// Unix seconds as a string, the form GameProgress keeps its timestamps in, moved back by the
    /// minutes: 15 gives a time 900 s earlier.
    /// </summary>
    static string MinutesAgo(int minutes) => (long.Parse(GameProgress.GetInstance().GetUnixTimeNow()) - minutes * 60).ToString();

    [Fact]
    public void TimeAwayPaysAnOfflineRewardByTheFormula()
    {
        LaunchMenu();
        // Pausing stamps the current time, to within a second.
        Run("pause");
        Assert.InRange(long.Parse(Progress.GetTimeStamp()), long.Parse(Progress.GetUnixTimeNow()) - 1, long.Parse(Progress.GetUnixTimeNow()));
        Assert.False(Player.offlinePannel.activeSelf);

        // An offline earning of 25 and 15 minutes away give a reward of 90 coins.
        Progress.SetOfflineEarning(25);
        Progress.SetTimeStamp(MinutesAgo(15));
        Launch();
        Assert.True(Player.offlinePannel.activeSelf);
        Assert.Equal("90", Player.offlineCoin.text);
        Assert.Contains("android> isRewardReady(offline)", Output);
        Run("send Player collectButtonClick", "frames 1");
        Assert.Equal(90, Progress.GetCurrentCoins());
        Assert.False(Player.offlinePannel.activeSelf);

        Progress.SetTimeStamp(MinutesAgo(15));
        Launch();
        // The doubled collect pays 180, taking the coins from 90 to 270.
        Run("send Player doubleCollectButtonClick", "send JavaCallBradge HandleJavaCall", "frames 2");
        Assert.Equal(270, Progress.GetCurrentCoins());
        Assert.False(Player.offlinePannel.activeSelf);

        // Four minutes away pays nothing and shows no panel, yet the timestamp is still renewed.
        Progress.SetTimeStamp(MinutesAgo(4));
        Launch();
        Assert.False(Player.offlinePannel.activeSelf);
        Assert.Equal(270, Progress.GetCurrentCoins());
        Assert.InRange(long.Parse(Progress.GetTimeStamp()), long.Parse(MinutesAgo(0)) - 1, long.Parse(MinutesAgo(0)));
    }

    [Fact]
    public void ANewDayCountsACheckInAndUnlocksItsSkinWithTheLocalizedText()
    {
        Progress.AddCheckedNum(1);
        // A last check-in one day before today's day of the year counts as a new day: 1 becomes 2,
        // which unlocks skin 12 with its English text.
        Progress.SetLastCheckin(DateTime.Today.DayOfYear - 1);
        LaunchMenu();
        Assert.Equal(2, Progress.GetCheckedNum());
        Assert.True(Progress.IsSkinUnlocked(12));
        Assert.True(Player.achivementPannel.activeSelf);
        Assert.Equal("Play 2 days", Player.achivementDescribe.text);
        Assert.Same(Player.skinSprites[12], Player.skinImage.sprite);
        Run("send Player AchivementPannelCloseClick");
        Assert.False(Player.achivementPannel.activeSelf);

        // A relaunch on the same day adds no check-in, while a stored day after today's also
        // counts as a new one.
        Launch();
        Assert.Equal(2, Progress.GetCheckedNum());
        Assert.False(Player.achivementPannel.activeSelf);

        Progress.SetLastCheckin(DateTime.Today.DayOfYear + 1);
        Launch();
        Assert.Equal(3, Progress.GetCheckedNum());
    }

    [Fact]
    public void SettingsOpenAndCloseAndAudioAndVibrationAreSavedWithTheirIcons()
    {
        LaunchMenu();
        // 0.3 s after opening, the audio button sits at y 838 and the vibrate button at 766;
        // closing brings the audio button back to 910.
        Run("send Player settingClick", "wait 0.3");
        Assert.Equal(838, Player.audioButton.transform.position.y, 1);
        Assert.Equal(766, Player.vibrateButton.transform.position.y, 1);
        Run("send Player settingClick", "wait 0.3");
        Assert.Equal(910, Player.audioButton.transform.position.y, 1);

        Run("send Player audioSetting", "send Player vibrateSetting");
        Assert.True(AudioManager.Instance.audioSource.mute);
        Assert.False(Progress.IsAudioOn());
        Assert.False(Progress.IsVibrateOn());
        Assert.Same(Player.audioOff, Player.audioButton.GetComponent<Image>().sprite);
        Assert.Same(Player.vibrateOff, Player.vibrateButton.GetComponent<Image>().sprite);

        // The mute setting is read back from the prefs on the next launch.
        Launch();
        Assert.True(AudioManager.Instance.audioSource.mute);
        Run("send Player audioSetting");
        Assert.False(AudioManager.Instance.audioSource.mute);
        Assert.Same(Player.audioOn, Player.audioButton.GetComponent<Image>().sprite);
    }

    [Fact]
    public void TheQuitDialogCancelsOrEndsTheRun()
    {
        LaunchMenu();
        Run("send Player ShowQuitPanel");
        Assert.True(Player.quitPannel.activeSelf);
        Run("send Player quitCancelClick");
        Assert.False(Player.quitPannel.activeSelf);
        // Game.Run gives true while the game goes on and false once the quit is confirmed.
        Assert.True(Game.Run("send Player ShowQuitPanel"));
        Assert.False(Game.Run("send Player quitOkClick"));
    }

    [Fact]
    public void NoAdsIsGrantedOnlyByACompletedPurchase()
    {
        LaunchMenu();
        Assert.True(Player.noadsButton.gameObject.activeSelf);
        // Sending BuySuccess by hand throws, and a buy that is not completed logs OnPurchaseFailed
        // without granting no-ads.
        Assert.Throws<ArgumentException>(() => Game.Run("send Player BuySuccess noads"));
        Run("send IAPManager BuyByKey noads");
        Assert.Contains("OnPurchaseFailed", Output);
        Assert.False(Progress.HasNoAds());
        Assert.True(Player.noadsButton.gameObject.activeSelf);

        // Only a completed purchase grants no-ads; it hides the button and stops the interstitial
        // check after a game over.
        UnityPurchasing.CompletePurchase(IAPManager.ITEM_NOADS);
        Assert.True(Progress.HasNoAds());
        Assert.False(Player.noadsButton.gameObject.activeSelf);
        Run("tap 270 480", "trigger Player Ball_xl", "wait 1.2", "send Player rewardContinueCalledBack false");
        Assert.Equal(PlayerController.PlayerState.GameOverShown, Player.status);
        Assert.DoesNotContain("isInterstitialReady", Output);
    }

    [Fact]
    public void CoinsShowInThousandSteps()
    {
        LaunchMenu();
        // Each factor of 1000 adds a suffix to a value rounded to two places: 1234 gives 1.23K,
        // 999.996 rounds up to 1.00K, 3e9 gives 3.00KM, and 5e15 gives INF.
        foreach (var (coins, text) in new[] { (500f, "500"), (999.996f, "1.00K"), (1234f, "1.23K"), (2.5e6f, "2.50M"),
                     (3e9f, "3.00KM"), (4e12f, "4.00MM"), (5e15f, "INF") })
        {
            Progress.SetCurrentCoins(coins);
            Player.RefreshCoinText();
            Assert.Equal(text, Player.coinText.text);
        }
    }
}
