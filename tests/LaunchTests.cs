/*
 * Checks what a launch opens on: with empty prefs it is the tutorial, and after the tutorial it is
 * the menu, showing the saved coins, upgrade levels and prices.
 */
using UnityEngine;
using Xunit;

public class LaunchTests : GameTest
{
    [Fact]
    public void FirstLaunchStartsTheTutorial()
    {
        Launch();
        Assert.Equal(PlayerController.PlayerState.Start, Player.status);
        Assert.True(Player.TutorialPannel.activeSelf);
        Assert.True(Player.fingerTutorialText.gameObject.activeSelf);
    }

    [Fact]
    public void CompletedTutorialLaunchesOntoTheMenuWithCoinsUpgradesAndPrices()
    {
        Progress.SetFirePower(30);
        Progress.SetFirePowerPrice(1500);
        LaunchMenu(2500);
        Assert.Equal(PlayerController.PlayerState.Reloading, Player.status);
        Assert.True(Player.menuTopPannel.activeInHierarchy);
        // Values of 1000 and up are shown in thousands with two decimals: 2500 gives 2.50K and
        // 1500 gives 1.50K.
        Assert.Equal("2.50K", Player.coinText.text);
        Assert.Equal("30%", Player.firePowerValue.text);
        Assert.Equal("1.50K", Player.firePowerPrice.text);
        Assert.Equal("1 shots/s", Player.fireSpeedValue.text);
    }
}
