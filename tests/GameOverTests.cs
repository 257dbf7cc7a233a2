/*
 * Drives whole games through the host's script lines (tap, trigger, wait, send, frames) and checks
 * what follows a ball reaching the launcher: Dying with the balls frozen, then PreGameOver while
 * the continue ad is asked about, then either a timed continue offer or the results panel. Each
 * Launch keeps the prefs file, so one test can play several games in a row. The ad answer has to
 * be sent after the 1.2 s wait that reaches PreGameOver.
 */
using System;
using UnityEngine;
using Xunit;

public class GameOverTests : GameTest
{
    /// <summary>A ball reaches the launcher, and the flash plays out.</summary>
    void GameOver()
    {
        // Touching Ball_xl sets Dying at once; the 1.2 s wait is what moves the state on to
        // PreGameOver, as the first test checks.
        Run("trigger Player Ball_xl", "wait 1.2");
    }

    /// <summary>
    /// Starts a game with a tap at the centre of the default 540 by 960 screen, adds the score
    /// directly, ends the game and declines the continue, so the results panel shows that score.
    /// </summary>
    void PlayAndScore(float score)
    {
        Run("tap 270 480");
        Player.AddScore(score);
        GameOver();
        Run("send Player rewardContinueCalledBack false");
    }

    [Fact]
    public void AGameOverFreezesTheBallsAndOffersAContinueOrGoesToTheResults()
    {
        LaunchPlaying();
        Run("wait 3");
        Run("trigger Player Ball_xl");
        Assert.Equal(PlayerController.PlayerState.Dying, Player.status);
        // Velocity and gravity scale are both zeroed on Dying, so the balls stay where they were.
        Assert.All(PlayTests.Balls(), b => Assert.Equal(Vector2.zero, b.GetComponent<Rigidbody2D>().velocity));
        Assert.All(PlayTests.Balls(), b => Assert.Equal(0, b.GetComponent<Rigidbody2D>().gravityScale));
        Run("wait 1.2");
        Assert.Equal(PlayerController.PlayerState.PreGameOver, Player.status);
        Assert.Contains("android> isRewardReady(continue)", Output);

        // One frame after a true ad answer the continue button is up with the counter at 5; three
        // seconds later it reads 2, and after 6.2 s in all the offer has closed into the results.
        Run("send Player rewardContinueCalledBack true", "frames 1");
        Assert.True(Player.continuButton.gameObject.activeInHierarchy);
        Assert.Equal("5", Player.counter.text);
        Run("wait 3");
        Assert.Equal("2", Player.counter.text);
        Assert.True(Player.tapToSkip.gameObject.activeSelf);
        Run("wait 3.2");
        Assert.Equal(PlayerController.PlayerState.GameOverShown, Player.status);
        Assert.False(Player.continuButton.gameObject.activeSelf);
        Assert.False(Player.tapToSkip.gameObject.activeInHierarchy);

        LaunchPlaying();
        GameOver();
        Run("send Player rewardContinueCalledBack false");
        Assert.Equal(PlayerController.PlayerState.GameOverShown, Player.status);
        Assert.True(Player.GameOverPannel.activeSelf);
        Assert.Contains("android> isInterstitialReady()", Output);

        LaunchPlaying();
        GameOver();
        // With the offer up, a tap at y 420 leaves the state in PreGameOver, while a tap at y 700
        // goes on to the results.
        Run("send Player rewardContinueCalledBack true", "tap 270 420");
        Assert.Equal(PlayerController.PlayerState.PreGameOver, Player.status);
        Run("tap 270 700");
        Assert.Equal(PlayerController.PlayerState.GameOverShown, Player.status);
    }

    [Fact]
    public void AWatchedContinueAdResumesPlayAfterTheBlinkOnceOnly()
    {
        LaunchPlaying();
        GameOver();
        Run("send Player rewardContinueCalledBack true", "send Player continueButtonClick");
        Assert.Contains("android> showReward(ad_reward_continue_show, ad_reward_continue_click)", Output);
        // HandleJavaCall delivers the end of the ad: the player comes back in Continue with an
        // invisible body, which turns white again after 3 s.
        Run("send JavaCallBradge HandleJavaCall", "frames 1");
        Assert.Equal(PlayerController.PlayerState.Continue, Player.status);
        Assert.False(Player.continuButton.gameObject.activeSelf);
        Assert.True(Player.PlayPannel.activeSelf);
        Assert.Equal(Color.clear, Player.playerBody.GetComponent<SpriteRenderer>().color);
        Run("wait 3");
        Assert.Equal(PlayerController.PlayerState.Playing, Player.status);
        Assert.Equal(Color.white, Player.playerBody.GetComponent<SpriteRenderer>().color);
        Run("wait 6");
        Assert.Equal(PlayerController.PlayerState.Playing, Player.status);

        // A second game over in the same game skips the offer and goes straight to the results,
        // reporting the continue session.
        GameOver();
        Assert.Equal(PlayerController.PlayerState.GameOverShown, Player.status);
        Assert.Contains("android> sendToRemoteContinueSessions(game_continue_sessions)", Output);

        // Leaving the results and starting a new game allows the continue offer again.
        Run("tap 270 700", "frames 1", "tap 270 480");
        GameOver();
        Assert.Equal(PlayerController.PlayerState.PreGameOver, Player.status);
    }

    [Fact]
    public void ResultsShowTheRecordsCountGamesAndGoBackToTheMenu()
    {
        // Seeds a best score of 2000 and a daily record of 1000 dated today, so each later score
        // is judged against these.
        Progress.SetBestScore(2000);
        Progress.SetDailyRecord("1000");
        Progress.SetDailyRecordDay(DateTime.Now.ToLongDateString());
        LaunchMenu();

        PlayAndScore(50);
        Assert.Equal("50", Player.GameOverScore.text);
        Assert.Equal("Best score: 2000", Player.GameOverBestScore.text);
        Run("tap 270 700", "frames 1");
        Assert.Equal(PlayerController.PlayerState.Reloading, Player.status);

        PlayAndScore(60);
        // 60 beats the 50 of this launch but neither 1000 nor 2000, so it counts only as a session
        // record.
        Assert.Equal("Session record !", Player.GameOverBestScore.text);
        // Without a tap the results go back to the menu by themselves, between 29.5 and 30.1 s.
        Run("wait 29.5");
        Assert.Equal(PlayerController.PlayerState.GameOverShown, Player.status);
        Run("wait 0.6");
        Assert.Equal(PlayerController.PlayerState.Reloading, Player.status);

        PlayAndScore(1500);
        // 1500 beats the daily 1000 but not the best 2000; the daily record is kept as a string.
        Assert.Equal("Daily record !", Player.GameOverBestScore.text);
        Assert.Equal("1500", Progress.GetDailyRecord());
        Run("tap 270 700", "frames 1");

        PlayAndScore(2500);
        // 2500 beats 2000 and becomes the best; the 2400 after it is below that, so the plain text
        // shows, and all five games are counted.
        Assert.Equal("New record !", Player.GameOverBestScore.text);
        Assert.Equal(2500, Progress.GetBestScore());
        Run("tap 270 700", "frames 1");

        PlayAndScore(2400);
        Assert.Equal("Best score: 2500", Player.GameOverBestScore.text);
        Assert.Equal(5, Progress.GetGamesNum());
    }

    [Fact]
    public void TheBonusAdDoublesTheCoinsCollectedInThatGame()
    {
        LaunchMenu(10);
        Run("tap 270 480", "trigger Player Coin_y", "trigger Player Coin_y");
        Assert.Equal(12, Progress.GetCurrentCoins());
        GameOver();
        Run("send Player rewardContinueCalledBack false", "send Player bonusButtonClick");
        Assert.Contains("android> showReward(ad_reward_bonus_show, ad_reward_bonus_click)", Output);
        Run("send JavaCallBradge HandleJavaCall");
        // The bonus adds 4, twice the 2 coins gathered in this game, taking 12 to 16, and closes
        // the bonus panel.
        Assert.Equal(16, Progress.GetCurrentCoins());
        Assert.False(Player.bonusPanel.gameObject.activeSelf);
    }
}
