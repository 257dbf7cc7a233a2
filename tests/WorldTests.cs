/*
 * Checks world behaviour through scripted input: which language file the device language selects
 * and that each file is complete, ground bounces with their smoke, sound and skin props, explosion
 * effects per skin, a skin's stage tweens, and progress defaults and persistence. Make spawns a
 * prefab with a set velocity so a collide or trigger command acts on a known body. Clones counts
 * the untagged effect objects an explosion leaves. Progress values are written before each Launch
 * so the launched scene starts from them.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests : GameTest
{
    static GameObject Make(string tag, Vector3 position, Vector2 velocity)
    {
        GameObject go = UnityEngine.Object.Instantiate(GameScene.Prefabs[tag], position, Quaternion.identity);
        go.GetComponent<Rigidbody2D>().velocity = velocity;
        return go;
    }

    /// <summary>
    /// Matches on name prefix plus the "(Clone)" suffix, so the prefix "particleExploreDark" also
    /// counts "particleExploreDarkL" clones.
    /// </summary>
    static int Clones(string prefix) =>
        GameObject.FindGameObjectsWithTag("Untagged").Count(g => g.name.StartsWith(prefix) && g.name.EndsWith("(Clone)"));

    [Fact]
    public void ThePhonesLanguagePicksTheTextsAndEveryFileHoldsEveryKey()
    {
        // The tutorial is marked complete so the menu text is shown; a fire speed of 1 is labelled
        // with each language's unit.
        Progress.SetTutorialComplete();
        Launch(SystemLanguage.French);
        Run("frames 1");
        Assert.Equal("Touchez pour jouer", GameObject.Find("tapToPlay").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal("1 tirs/s", Player.fireSpeedValue.text);
        Launch(SystemLanguage.ChineseSimplified);
        Assert.Equal("1 发/秒", Player.fireSpeedValue.text);

        // Each language file must hold exactly this key set, one key=value line per key with a
        // non-empty value.
        string[] keys = { "Play5Games", "Play25Games", "Get1000Scores", "UpGradeFireSpeedTo50", "UpgradeFirePowerTo300",
            "Blast1000Balls", "UpgradeCoinTo500", "Blast10000Balls", "Get25000Scores", "Get50000Scores", "Play100Games",
            "Checked2Days", "Checked3Days", "Checked7Days", "NewRecord", "BestScore", "SessionRecord", "DailyRecord",
            "FireSpeedUnit", "TapToPlay", "TapToSkip", "SwipeToMove", "UpgradeHint", "TapToStart" };
        foreach (string language in new[] { "English", "Chinese", "French", "Portuguese", "Indonesian", "Korean", "Arabic" })
        {
            string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", language + ".txt"));
            // Sorting both sides compares them as sets while still catching duplicate, missing or
            // extra keys; a line without '=' fails at Split('=')[1].
            Assert.Equal(keys.OrderBy(k => k), lines.Select(l => l.Split('=')[0]).OrderBy(k => k));
            Assert.All(lines, l => Assert.NotEmpty(l.Split('=')[1]));
        }
    }

    [Fact]
    public void TheGroundBouncesEachBallAtItsSpeedWithSmokeAndSoundPerContact()
    {
        LaunchMenu();
        AudioManager audio = AudioManager.Instance;
        // Each size bounces straight up at its own speed, 5.5, 6, 7 or 8, and keeps its horizontal
        // 1.5.
        foreach (var (tag, speed) in new[] { ("Ball_s", 5.5f), ("Ball_m", 6f), ("Ball_l", 7f), ("Ball_xl", 8f) })
        {
            GameObject ball = Make(tag, new Vector3(1, -4, 0), new Vector2(1.5f, -3));
            // The smoke and clip are reset so the asserts see only this contact.
            ParticleManager.Instance.ParticleSmoke.Stop();
            audio.audioSource.clip = null;
            Run("collide Quad " + tag);
            Assert.Equal(new Vector2(1.5f, speed), ball.GetComponent<Rigidbody2D>().velocity);
            Assert.True(ParticleManager.Instance.ParticleSmoke.isPlaying);
            Assert.Equal(new Vector3(1, -4, 0), ParticleManager.Instance.ParticleSmoke.transform.position);
            Assert.Same(audio.crashClip, audio.audioSource.clip);
            UnityEngine.Object.Destroy(ball);
            Run("frames 1");
        }
        // After 0.2 s the camera is at its rest position (0, 0, -10).
        Run("wait 0.2");
        Assert.Equal(new Vector3(0, 0, -10), Camera.main.transform.position);
        // A coin hitting the ground keeps its velocity and starts no smoke.
        GameObject coin = Make("Coin_y", new Vector3(0, -4, 0), new Vector2(0.5f, -2));
        ParticleManager.Instance.ParticleSmoke.Stop();
        Run("collide Quad Coin_y");
        Assert.Equal(new Vector2(0.5f, -2), coin.GetComponent<Rigidbody2D>().velocity);
        Assert.False(ParticleManager.Instance.ParticleSmoke.isPlaying);

        // With skin 2, rock1 is shown. A Ball_xl landing lifts it above 0.1 within 0.4 s, and it
        // settles back to 0 after three more seconds.
        Progress.SetSkin(2);
        LaunchMenu();
        GameObject rock = SkinAnimation.Instance.rock1;
        Assert.True(rock.activeSelf);
        Make("Ball_xl", new Vector3(0, -4, 0), new Vector2(0, -3));
        Run("collide Quad Ball_xl", "wait 0.4");
        Assert.True(rock.transform.position.y > 0.1f);
        Run("wait 3");
        Assert.Equal(0, rock.transform.position.y, 3);
    }

    [Fact]
    public void ExplosionsFollowTheSkinCountBlastedBallsAndShakeTheCamera()
    {
        // Skin 8 explodes with one dark large effect and one paint effect, counts one blasted ball
        // and shakes the camera for less than 0.2 s.
        Progress.SetSkin(8);
        LaunchMenu();
        GameObject ball = Make("Ball_xl", new Vector3(0, 1, 0), Vector2.zero);
        ball.name = "target";
        ball.GetComponentInChildren<TextMesh>().text = "1";
        ball.GetComponent<UnityEngine.UI.Text>().text = "1";
        Run("trigger target Fire", "frames 1");
        Assert.Equal(1, Clones("particleExploreDarkL"));
        Assert.Equal(1, Clones("particlePaints"));
        Assert.Equal(1, Progress.GetBlastBallNum());
        Assert.NotEqual(new Vector3(0, 0, -10), Camera.main.transform.position);
        Run("wait 0.2");
        Assert.Equal(new Vector3(0, 0, -10), Camera.main.transform.position);

        // Skin 5 uses exactly one of four coloured small effects and none of the skin 8 ones, and
        // the stored blasted count carries over the relaunch to 2.
        Progress.SetSkin(5);
        LaunchMenu();
        Make("Ball_s", new Vector3(0, 1, 0), Vector2.zero).GetComponentInChildren<TextMesh>().text = "1";
        Run("trigger Ball_s Fire");
        Assert.Equal(1, new[] { "Orange", "Purple", "Blue", "Yellow" }.Sum(c => Clones("particleExplore" + c + "S")));
        Assert.Equal(0, Clones("particleExploreDark") + Clones("particlePaints"));
        Assert.Equal(2, Progress.GetBlastBallNum());
    }

    [Fact]
    public void ASkinsStageShowsItsTweensStartAndRestartAndItHides()
    {
        // Skin 1 shows the tree, the boat and two clouds. Once play starts the tree sways past 1
        // degree, and a Ball_xl hitting the player lowers its angle within 1.2 s.
        Progress.SetSkin(1);
        LaunchMenu();
        SkinAnimation stage = SkinAnimation.Instance;
        Assert.True(stage.tree.activeInHierarchy && stage.boat.activeSelf);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Cloud").Length);
        Run("tap 270 480", "wait 2");
        float swayed = stage.tree.transform.eulerAngles.z;
        Assert.True(swayed > 1);
        Run("trigger Player Ball_xl", "wait 1.2");
        Assert.True(stage.tree.transform.eulerAngles.z < swayed);
        // LeaveStage hides both the island and the boat.
        stage.LeaveStage();
        Assert.False(stage.island.activeSelf || stage.boat.activeSelf);
    }

    [Fact]
    public void ProgressHasDefaultsIsKeptAcrossARestartAndGivesTheLevelReward()
    {
        Launch();
        // The expected values follow the order of the getters in the second array.
        Assert.Equal(new[] { 1f, 10, 10, 10, 1, 1, 1, 1, 0, 0, 50 }, new[] { Progress.GetFireSpeed(), Progress.GetFirePower(),
            Progress.GetCoinsRate(), Progress.GetOfflineEarning(), Progress.GetFireSpeedPrice(), Progress.GetFirePowerPrice(),
            Progress.GetCoinsRatePrice(), Progress.GetOfflineEarningPrice(), Progress.GetBestScore(), Progress.GetCurrentCoins(),
            Progress.GetPlayerPrice() });
        Assert.True(Progress.IsSkinUnlocked(0) && Progress.IsPlayerSkinUnlocked(0) && Progress.IsNewUser());
        Assert.True(Progress.IsAudioOn() && Progress.IsVibrateOn() && !Progress.IsShake() && !Progress.HasNoAds());

        // After the tutorial is done, a launch starts in Reloading and shows the stored coins and
        // best score.
        Progress.SetTutorialComplete();
        Progress.SetCurrentCoins(640);
        Progress.SetBestScore(42);
        Launch();
        Assert.Equal(PlayerController.PlayerState.Reloading, Player.status);
        Assert.Equal("640", Player.coinText.text);
        Assert.Equal("42", Player.bestScoreOrange.text);

        // The reward is 21 at the starting level and 34 after nine level increments.
        Assert.Equal(21, Progress.GetLevelReward());
        for (int i = 0; i < 9; i++) Progress.IncrementCurrentLevel();
        Assert.Equal(34, Progress.GetLevelReward());
    }
}
