/*
 * Drives the game through scripted input commands and checks gameplay: the tutorial steps,
 * starting a game, moving and firing the launcher, projectiles counting a ball down until it
 * explodes and splits, coin pickup, the ball shadow and the edge. Tests write progress values
 * before a launch into the fresh, menu or playing state, then read results from the player object,
 * the stored progress and objects found by tag.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayTests : GameTest
{
    /// <summary>
    /// Gathers every live object under any of the four ball-size tags; tests diff two snapshots
    /// with Except to isolate the balls that a split produced.
    /// </summary>
    internal static GameObject[] Balls() =>
        new[] { "Ball_s", "Ball_m", "Ball_l", "Ball_xl" }.SelectMany(GameObject.FindGameObjectsWithTag).ToArray();

    /// <summary>
    /// Spawns a ball of the given size prefab at (x, y); number goes into the TextMesh as the hits
    /// still needed, and original goes into the Text component, which the split asserts read back
    /// from the children.
    /// </summary>
    static GameObject Ball(string tag, string number, string original, float x = 0, float y = 2)
    {
        GameObject ball = Object.Instantiate(GameScene.Prefabs[tag], new Vector3(x, y, 0), Quaternion.identity);
        ball.GetComponentInChildren<TextMesh>().text = number;
        ball.GetComponent<Text>().text = original;
        // The name matches the object named in the later "trigger target" commands.
        ball.name = "target";
        return ball;
    }

    [Fact]
    public void TutorialTapsOnItsTextsLeadIntoPlayAndAreSaved()
    {
        // Each tap advances one step: the finger text is destroyed (so it is compared to null),
        // then the upgrade and tap texts appear in turn, and only the last tap completes the
        // tutorial and starts play.
        Launch();
        Run("tap 270 800");
        Assert.True(Player.fingerTutorialText != null);
        Run("tap 270 500");
        Assert.True(Player.upgradeTutorialText.gameObject.activeSelf);
        Assert.False(Player.fingerTutorialText != null);
        Run("tap 270 300");
        Assert.True(Player.tapTutorialText.gameObject.activeSelf);
        Assert.False(Progress.IsTutorialComplete());
        Run("tap 270 500");
        Assert.Equal(PlayerController.PlayerState.Playing, Player.status);
        Assert.False(Player.TutorialPannel.activeSelf);
        Assert.True(Progress.IsTutorialComplete());
    }

    [Fact]
    public void ATapOnTheEmptyPlayAreaStartsAGameAndBallsAreReleasedOnceOnScreen()
    {
        LaunchMenu();
        // With the tutorial already done, a tap at (40, 910) leaves the player Reloading, while
        // the tap in the play area starts the game.
        Run("tap 40 910");
        Assert.Equal(PlayerController.PlayerState.Reloading, Player.status);
        Run("tap 270 480");
        Assert.Equal(PlayerController.PlayerState.Playing, Player.status);
        Assert.True(Player.PlayPannel.activeSelf);
        Assert.False(Player.menuTopPannel.activeSelf);
        // The first ball spawns kinematic and off to the side with |x| > 2.8, and after two
        // seconds it is released with a nonzero velocity.
        GameObject ball = Assert.Single(Balls());
        Assert.True(ball.GetComponent<Rigidbody2D>().isKinematic);
        Assert.True(System.Math.Abs(ball.transform.position.x) > 2.8f);
        Run("wait 2");
        Assert.False(ball.GetComponent<Rigidbody2D>().isKinematic);
        Assert.NotEqual(Vector2.zero, ball.GetComponent<Rigidbody2D>().velocity);

        // At fire speed 4000 a new ball gets a value from 1000 to 1334, uses sprite 6 and shows it
        // in thousands, such as 1200 as 1.2K.
        Progress.SetFireSpeed(4000);
        LaunchMenu();
        Run("tap 270 700");
        GameObject big = Assert.Single(Balls());
        Assert.InRange(float.Parse(big.GetComponent<Text>().text), 1000, 1334);
        Assert.Same(Player.sprites[6], big.GetComponent<SpriteRenderer>().sprite);
        Assert.Matches(@"^1\.[0-3]K$", big.GetComponentInChildren<TMPro.TextMeshPro>().text);
    }

    [Fact]
    public void DraggingMovesTheLauncherWithinTheScreenAndHoldingFiresMoreWithPower()
    {
        LaunchPlaying();
        // Dragging to x 400 and then to 535 both leave the launcher at 1.35, so it is held there
        // on the right.
        Run("down 270 200", "move 400 200", "frames 5");
        Assert.Equal(1.35f, Player.transform.position.x, 2);
        Run("move 535 200", "frames 5");
        Assert.Equal(1.35f, Player.transform.position.x, 2);
        // Moving while held scores nothing, and ten held frames fire exactly one projectile.
        Run("move 100 200", "move 50 200");
        Assert.Equal("0", Player.PlayingScore.text);
        Run("frames 10", "up");
        Assert.Single(GameObject.FindGameObjectsWithTag("Fire"));

        Progress.SetFirePower(250);
        LaunchPlaying();
        // With fire power 250, sixteen held frames fire three projectiles.
        Run("down 270 200", "frames 16", "up");
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("Fire").Length);
    }

    [Fact]
    public void ProjectilesCountABallDownThenItExplodesScoresDropsACoinAndSplits()
    {
        // Coin rate 400 is set before launch; the explosion below then drops exactly one yellow
        // coin.
        Progress.SetCoinsRate(400);
        LaunchPlaying();
        GameObject ball = Ball("Ball_l", "2", "10");
        GameObject[] before = Balls();
        // A hit lowers the counter by one on both text meshes, adds one to the score and consumes
        // the projectile.
        Run("trigger target Fire");
        Assert.Equal("1", ball.GetComponentInChildren<TextMesh>().text);
        Assert.Equal("1", ball.GetComponentInChildren<TMPro.TextMeshPro>().text);
        Assert.Equal("1", Player.PlayingScore.text);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Fire"));
        // The second hit takes 2 to 0. After a frame the ball is gone, the score is 2, and a large
        // ball with original 10 splits into two medium balls valued 5 to 9.
        Run("trigger target Fire", "frames 1");
        Assert.True(ball == null);
        Assert.Equal("2", Player.PlayingScore.text);
        Assert.Single(GameObject.FindGameObjectsWithTag("Coin_y"));
        GameObject[] children = Balls().Except(before).ToArray();
        Assert.Equal(2, children.Length);
        Assert.All(children, c => Assert.Equal("Ball_m", c.tag));
        Assert.All(children, c => Assert.InRange(int.Parse(c.GetComponent<Text>().text), 5, 9));

        // A small ball leaves no children, so the ball count drops by exactly one.
        GameObject small = Ball("Ball_s", "1", "1", 2);
        int count = Balls().Length;
        Run("trigger target Fire", "frames 1");
        Assert.True(small == null);
        Assert.Equal(count - 1, Balls().Length);

        // Splitting an original of 2400 at fire speed 4000 gives children on sprite 6 labelled in
        // thousands to one decimal, such as 1200 as 1.2K.
        Progress.SetFireSpeed(4000);
        before = Balls();
        Ball("Ball_l", "1", "2400");
        Run("trigger target Fire", "frames 1");
        children = Balls().Except(before).ToArray();
        Assert.Equal(2, children.Length);
        Assert.All(children, c => Assert.Same(Player.sprites[6], c.GetComponent<SpriteRenderer>().sprite));
        Assert.All(children, c => Assert.Equal((int.Parse(c.GetComponent<Text>().text) / 1000f).ToString("f1") + "K",
            c.GetComponentInChildren<TMPro.TextMeshPro>().text));

        // One hit takes 2294 to 2293, and 2.293 rounds to the label 2.3K.
        GameObject big = Ball("Ball_l", "2294", "2294");
        Run("trigger target Fire");
        Assert.Equal("2293", big.GetComponentInChildren<TextMesh>().text);
        Assert.Equal("2.3K", big.GetComponentInChildren<TMPro.TextMeshPro>().text);
    }

    [Fact]
    public void APickedUpCoinPaysThePerCoinValueOfTheCoinRate()
    {
        // Coin rate 150 pays 3 coins per pickup; the stored total, the coin text and the "+3"
        // popup show it, and the coin is removed.
        Progress.SetCoinsRate(150);
        LaunchPlaying();
        Run("trigger Player Coin_y");
        Assert.Equal(3, Progress.GetCurrentCoins());
        Assert.Equal("3", Player.coinText.text);
        Assert.Equal("+3", Player.coinValue.GetComponent<TextMesh>().text);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Coin_y"));
    }

    [Fact]
    public void ShadowShowsUnderABallOnTheGroundAndTheEdgeDestroysWhatEntersIt()
    {
        LaunchMenu();
        // At y 2 the shadow is fully transparent. Moved to y -2 and falling, it becomes visible
        // and sits at y -2.7, which is 0.7 below the ball.
        GameObject ball = Ball("Ball_m", "3", "3", 1, 2);
        SpriteRenderer shadow = ball.transform.Find("shadowObj").GetComponent<SpriteRenderer>();
        Run("frames 1");
        Assert.Equal(0, shadow.color.a);
        ball.transform.position = new Vector3(1, -2, 0);
        ball.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -5);
        Run("frames 1");
        Assert.True(shadow.color.a > 0);
        Assert.Equal(new Vector3(1, -2.7f, 0), shadow.transform.position);

        // The Edge object destroys a projectile that enters it.
        Run("trigger Edge Fire");
        Assert.Empty(GameObject.FindGameObjectsWithTag("Fire"));
    }
}
