/*
 * Splits one numbered ball into two smaller numbered balls, spawns coins, derives ball count and
 * maximum value from the score and upgrade levels, frees balls that are held still, and fires
 * projectiles whose count depends on fire power. A split runs as a coroutine: it creates two
 * instances from the prefab arrays, labels them with random values no larger than the original,
 * launches them in opposite directions and gives them sorting orders and a sprite band. The sprite
 * band comes from CalculateMaxValue, so the split reads the same score and upgrade levels that
 * CalculateBallCount uses. ReleaseKinematicBalls passes every matching still ball to ReleaseBall,
 * which launches it only while it is inside the screen.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;
using TMPro;
using UnityEngine.UI;
public partial class PlayerController : MonoBehaviour
{
    /// <summary>
    /// Both new balls come from the prefab at index tag - 1, so tag is 1-based and must be at least
    /// 1 and no larger than the array length. originBall is parsed with int.Parse several times, so
    /// text that is not an integer throws a FormatException before any value is assigned.
    /// </summary>
    IEnumerator SeparateBallsIE(string originBall, Vector3 pos, int tag)
    {
        // Nothing is created until the end of the current frame, after rendering, so the caller's
        // frame completes before the two balls appear.
        yield return new WaitForEndOfFrame();
        // The skin id is read once and then picks balls2/sprites2 for skins 8, 9 and 12 and
        // balls/sprites for every other skin. The same test is repeated for the second ball and
        // for each sprite band, so all of them must stay in step.
        int current = GameProgress.GetInstance().GetSkin();
        if (current == 8 || current == 9 || current == 12)
        {
            firstBall = Instantiate(balls2[tag - 1], pos, transform.rotation);
        }
        else
        {
            firstBall = Instantiate(balls[tag - 1], pos, transform.rotation);
        }

        int firstValue = 0;
        if (int.Parse(originBall) == 1)
        {
            firstValue = 1;
        }
        else
        {
            // The int overload of Random.Range excludes its upper bound, and the division is
            // integer division. For "10" the value is 5 to 9, for "3" it is 1 or 2, and for "2" it
            // is always 1. A child value is therefore always smaller than its parent unless the
            // parent is 1.
            firstValue = Random.Range(int.Parse(originBall) / 2, int.Parse(originBall));
        }
        TextMeshPro firstLabel = firstBall.GetComponentInChildren<TextMeshPro>();

        // The value is written to three labels: a TextMesh in the children, a Text on the root and
        // the TextMeshPro fetched above. The prefab must carry each of these components, or the
        // assignment throws.
        firstBall.GetComponentInChildren<TextMesh>().text = firstValue.ToString();
        firstBall.GetComponent<Text>().text = firstValue.ToString();
        int i = 0;
        float scaled = firstValue;
        // Counts thousands for the label suffix. For example, 2500 becomes 2.5 with i = 1, shown
        // as "2.5K".
        while (scaled >= 1000)
        {
            scaled /= 1000;
            i++;
        }
        if (i == 0)
        {
            firstLabel.text = firstValue.ToString();
        }
        else if (i == 1)
        {
            firstLabel.text = scaled.ToString("f1") + "K";
        }

        // The first ball is pushed left and up and spins counterclockwise. The second ball mirrors
        // this with a rightward push and a clockwise spin. SetLoops(-1) with a linear ease keeps
        // each full turn repeating at a constant 4 seconds.
        firstBall.GetComponent<Rigidbody2D>().AddForce(new Vector3(-100f, 150f, 0f));
        firstBall.transform.DORotate(new Vector3(0f, 0f, 360f), 4f, RotateMode.FastBeyond360).SetLoops(-1).SetEase(Ease.Linear);


        if (current == 8 || current == 9 || current == 12)
        {
            secondBall = Instantiate(balls2[tag - 1], pos, transform.rotation);
        }
        else
        {
            secondBall = Instantiate(balls[tag - 1], pos, transform.rotation);
        }
        // The second value is drawn on its own from the same range, so the two halves are
        // independent and need not add up to the original.
        int secondValue = 0;
        if (int.Parse(originBall) == 1)
        {
            secondValue = 1;
        }
        else
        {
            secondValue = Random.Range(int.Parse(originBall) / 2, int.Parse(originBall));
        }
        TextMeshPro secondLabel = secondBall.GetComponentInChildren<TextMeshPro>();
        secondBall.GetComponentInChildren<TextMesh>().text = secondValue.ToString();
        secondBall.GetComponent<Text>().text = secondValue.ToString();
        i = 0;
        scaled = secondValue;
        while (scaled >= 1000)
        {
            scaled /= 1000;
            i++;
        }
        if (i == 0)
        {
            secondLabel.text = secondValue.ToString();
        }
        else if (i == 1)
        {
            secondLabel.text = scaled.ToString("f1") + "K";
        }

        secondBall.GetComponent<Rigidbody2D>().AddForce(new Vector3(100f, 150f, 0f));
        secondBall.transform.DORotate(new Vector3(0f, 0f, -360f), 4f, RotateMode.FastBeyond360).SetLoops(-1).SetEase(Ease.Linear);


        // Each sprite's drawn size is set to its transform's local scale on x and y.
        firstBall.GetComponent<SpriteRenderer>().size = new Vector2(firstBall.transform.localScale.x, firstBall.transform.localScale.y);
        secondBall.GetComponent<SpriteRenderer>().size = new Vector2(secondBall.transform.localScale.x, secondBall.transform.localScale.y);
        // Every split takes two values from the shared counter. Newer balls therefore sort beneath
        // older ones. secondBall gets the first, higher order and firstBall the one below it. The
        // stored counter ends two lower.
        int order = GameConfig.GetInstance().ballSortingOrder - 1;
        secondBall.GetComponent<SpriteRenderer>().sortingOrder = order;
        secondBall.GetComponentInChildren<TextMeshPro>().sortingOrder = order;
        GameConfig.GetInstance().ballSortingOrder = order;

        order = GameConfig.GetInstance().ballSortingOrder - 1;
        firstBall.GetComponent<SpriteRenderer>().sortingOrder = order;
        firstBall.GetComponentInChildren<TextMeshPro>().sortingOrder = order;
        GameConfig.GetInstance().ballSortingOrder = order;

        // The band is picked from firstValue alone and the same sprite goes on both balls, even
        // when secondValue falls in another band. With a maximum of 100, the bands are (0,10],
        // (10,20], (20,30], (30,40], (40,60], (60,80] and above 80. For example, 25 gets sprite
        // index 2 and 70 gets index 5. A value of 0 matches no band and keeps the prefab's sprite.
        if (firstValue > 0 && firstValue <= CalculateMaxValue() / 10f)
        {
            if (current == 8 || current == 9 || current == 12)
            {
                firstBall.GetComponent<SpriteRenderer>().sprite = sprites2[0];
                secondBall.GetComponent<SpriteRenderer>().sprite = sprites2[0];
            }
            else
            {
                firstBall.GetComponent<SpriteRenderer>().sprite = sprites[0];
                secondBall.GetComponent<SpriteRenderer>().sprite = sprites[0];
            }
        }
        else if (firstValue > CalculateMaxValue() / 10f && firstValue <= (CalculateMaxValue() / 10f) * 2f)
        {
            if (current == 8 || current == 9 || current == 12)
            {
                firstBall.GetComponent<SpriteRenderer>().sprite = sprites2[1];
                secondBall.GetComponent<SpriteRenderer>().sprite = sprites2[1];
            }
            else
            {
                firstBall.GetComponent<SpriteRenderer>().sprite = sprites[1];
                secondBall.GetComponent<SpriteRenderer>().sprite = sprites[1];
            }
        }
        else if (firstValue > (CalculateMaxValue() / 10f) * 2f && firstValue <= (CalculateMaxValue() / 10f) * 3f)
        {
            if (current == 8 || current == 9 || current == 12)
            {
                firstBall.GetComponent<SpriteRenderer>().sprite = sprites2[2];
                secondBall.GetComponent<SpriteRenderer>().sprite = sprites2[2];
            }
            else
            {
                firstBall.GetComponent<SpriteRenderer>().sprite = sprites[2];
                secondBall.GetComponent<SpriteRenderer>().sprite = sprites[2];
            }
        }
        else if (firstValue > (CalculateMaxValue() / 10f) * 3f && firstValue <= (CalculateMaxValue() / 10f) * 4f)
        {
            if (current == 8 || current == 9 || current == 12)
            {
                firstBall.GetComponent<SpriteRenderer>().sprite = sprites2[3];
                secondBall.GetComponent<SpriteRenderer>().sprite = sprites2[3];
            }
            else
            {
                firstBall.GetComponent<SpriteRenderer>().sprite = sprites[3];
                secondBall.GetComponent<SpriteRenderer>().sprite = sprites[3];
            }
        }
        else if (firstValue > (CalculateMaxValue() / 10f) * 4f && firstValue <= (CalculateMaxValue() / 10f) * 6f)
        {
            if (current == 8 || current == 9 || current == 12)
            {
                firstBall.GetComponent<SpriteRenderer>().sprite = sprites2[4];
                secondBall.GetComponent<SpriteRenderer>().sprite = sprites2[4];
            }
            else
            {
                firstBall.GetComponent<SpriteRenderer>().sprite = sprites[4];
                secondBall.GetComponent<SpriteRenderer>().sprite = sprites[4];
            }
        }
        else if (firstValue > (CalculateMaxValue() / 10f) * 6f && firstValue <= (CalculateMaxValue() / 10f) * 8f)
        {
            if (current == 8 || current == 9 || current == 12)
            {
                firstBall.GetComponent<SpriteRenderer>().sprite = sprites2[5];
                secondBall.GetComponent<SpriteRenderer>().sprite = sprites2[5];
            }
            else
            {
                firstBall.GetComponent<SpriteRenderer>().sprite = sprites[5];
                secondBall.GetComponent<SpriteRenderer>().sprite = sprites[5];
            }
        }
        else if (firstValue > (CalculateMaxValue() / 10f) * 8f)
        {
            if (current == 8 || current == 9 || current == 12)
            {
                firstBall.GetComponent<SpriteRenderer>().sprite = sprites2[6];
                secondBall.GetComponent<SpriteRenderer>().sprite = sprites2[6];
            }
            else
            {
                firstBall.GetComponent<SpriteRenderer>().sprite = sprites[6];
                secondBall.GetComponent<SpriteRenderer>().sprite = sprites[6];
            }
        }
    }

    //description 开始生成分离球
    public void StartSeparateBalls(string originBall, Vector3 pos, int tag)
    {
        // The coroutine runs on this component, so it stops if this object is disabled or
        // destroyed before the end of the frame.
        StartCoroutine(SeparateBallsIE(originBall, pos, tag));
    }
    //description 生成金币
    public void SpawnCoins(Vector3 vecPos)
    {
        // Random.Range with int arguments returns a whole number from 0 to 99, so roll has 100
        // equally likely values.
        float roll = Random.Range(0, 100);

        // The coin rate adds a tenth of itself to the chance, capped at 50. With a rate of 200 the
        // bonus is 20, so rolls 0 to 79 spawn a coin, which is an 80 in 100 chance. At the cap the
        // threshold is 110, so a coin always spawns.
        float rateBonus = GameProgress.GetInstance().GetCoinsRate() / 10f;
        if (rateBonus >= 50f) { rateBonus = 50f; }
        if (roll >= 0 && roll < 60f + rateBonus)
        {
            // One coin object is created per successful roll and stored in spawnedCoin.
            spawnedCoin = Instantiate(coinsObjs[0], vecPos, transform.rotation);
            // The loop drains the shared coinsToSpawn counter to zero. Each pass adds a random
            // force to spawnedCoin and starts a coinShake coroutine on it. If the counter is
            // already 0 or below, the coin gets no force. If the roll fails, the counter is left
            // untouched.
            while (coinsToSpawn > 0)
            {
                // A 0 or 1 picks left or right with even odds. The horizontal force is 40 to 59 in
                // size and the vertical force is 40 to 49, with the int upper bounds excluded.
                int directionX = Random.Range(0, 2);
                if (directionX == 0)
                {
                    spawnedCoin.GetComponent<Rigidbody2D>().AddForce(
                        new Vector3(Random.Range(-60, -40), Random.Range(40, 50)));
                }
                else
                {
                    spawnedCoin.GetComponent<Rigidbody2D>().AddForce(
                        new Vector3(Random.Range(40, 60), Random.Range(40, 50)));
                }
                StartCoroutine(coinShake(spawnedCoin));
                coinsToSpawn--;
            }
        }
    }

    /// <summary>
    /// The count grows with the score and both upgrade levels and is rounded up. For example, score
    /// 120, power 8 and speed 9 give 2.4 + 2 + 3 = 7.4, which becomes 8. The 50f divisor keeps the
    /// score division in floating point.
    /// </summary>
    public float CalculateBallCount()
    {
        float powerLevel = GameProgress.GetInstance().GetFirePower();
        float speedLevel = GameProgress.GetInstance().GetFireSpeed();
        return Mathf.Ceil((currentScore / 50f) + (powerLevel / 4f) + (speedLevel / 3f));
    }

    /// <summary>
    /// The weights differ from CalculateBallCount: the score is divided by 10, power by 3 and speed
    /// by 4. Score 120, power 9 and speed 8 give 12 + 3 + 2 = 17. Zero score and zero levels give
    /// 0, which leaves the split's sprite bands empty. The split calls this once per band test, so
    /// every test reads the current score.
    /// </summary>
    public float CalculateMaxValue()
    {
        float powerLevel = GameProgress.GetInstance().GetFirePower();
        float speedLevel = GameProgress.GetInstance().GetFireSpeed();
        float maxValue = (currentScore / 10f) + (powerLevel / 3f) + (speedLevel / 4f);
        return Mathf.Ceil(maxValue);
    }

    public void ReleaseBall(GameObject ball)
    {
        // The ball is acted on only while its whole width, taken as its x scale, fits inside the
        // screen. With screenHalfWidth 3 and scale 1, x must lie strictly between -2.5 and 2.5. A
        // ball outside this range is left kinematic and untouched.
        if (ball.transform.position.x < (screenHalfWidth - ball.transform.localScale.x / 2))
        {
            if (ball.transform.position.x > (-screenHalfWidth + ball.transform.localScale.x / 2))
            {
                // Running tweens on the transform are killed before physics takes over and a new
                // endless spin starts, so two rotations never run at once.
                ball.transform.DOKill();
                ball.GetComponent<Rigidbody2D>().isKinematic = false;
                // launchSide 0 pushes the ball left with a counterclockwise spin, and 1 pushes it
                // right with a clockwise spin. Any other value turns physics on but gives the ball
                // no push and no spin.
                if (launchSide == 0)
                {
                    ball.GetComponent<Rigidbody2D>().AddForce(new Vector3(-100f, 50f, 0f));
                    ball.transform.DORotate(new Vector3(0f, 0f, 360f), 4f,
                            RotateMode.FastBeyond360).SetLoops(-1).SetEase(Ease.Linear);
                }
                else if (launchSide == 1)
                {
                    ball.GetComponent<Rigidbody2D>().AddForce(new Vector3(100f, 50f, 0f));
                    ball.transform.DORotate(new Vector3(0f, 0f, -360f), 4f,
                            RotateMode.FastBeyond360).SetLoops(-1).SetEase(Ease.Linear);
                }

            }
        }
    }

    //description 释放静止的球
    public void ReleaseKinematicBalls()
    {
        // FindGameObjectsWithTag returns only active objects and throws if a tag is not defined in
        // the project. The same pass repeats for the four tags Ball_s, Ball_m, Ball_l and Ball_xl.
        // Each found object must have a Rigidbody2D. Only kinematic ones are passed to
        // ReleaseBall, which may still skip them if they are off screen.
        GameObject[] go = GameObject.FindGameObjectsWithTag("Ball_s");
        foreach (var item in go)
        {
            if (item != null)
            {
                if (item.GetComponent<Rigidbody2D>().isKinematic == true)
                {
                    ReleaseBall(item);
                }
            }
        }
        GameObject[] go2 = GameObject.FindGameObjectsWithTag("Ball_m");
        foreach (var item in go2)
        {
            if (item != null)
            {
                if (item.GetComponent<Rigidbody2D>().isKinematic == true)
                {
                    ReleaseBall(item);
                }
            }
        }
        GameObject[] go3 = GameObject.FindGameObjectsWithTag("Ball_l");
        foreach (var item in go3)
        {
            if (item != null)
            {
                if (item.GetComponent<Rigidbody2D>().isKinematic == true)
                {
                    ReleaseBall(item);
                }
            }
        }
        GameObject[] go4 = GameObject.FindGameObjectsWithTag("Ball_xl");
        foreach (var item in go4)
        {
            if (item != null)
            {
                if (item.GetComponent<Rigidbody2D>().isKinematic == true)
                {
                    ReleaseBall(item);
                }
            }
        }
    }

    public void SpawnFireEffects()
    {
        float powerLevel = GameProgress.GetInstance().GetFirePower();
        float speedLevel = GameProgress.GetInstance().GetFireSpeed();
        // The tween time base falls as the speed level rises and is floored at 7. For example,
        // fireSpeed 10 with speed level 40 gives 6, which is raised to 7. The multi-shot tweens
        // then last 7 × 0.0008 = 0.0056 seconds, and the single-shot and five-shot tweens last
        // 0.0035 seconds.
        float spreadBase = fireSpeed - (speedLevel / 10f);
        if (spreadBase <= 7f) { spreadBase = 7f; }

        float initialValue = 0.1f;
        // The player skin picks the projectile prefab, so it must be a valid index into fires.
        int proIndex = GameProgress.GetInstance().GetPlayerSkin();
        {
            // The power level sets the number of shots: one below 100, two below 200, three below
            // 300 and four below 400. Every other value, including any negative one, falls to the
            // five-shot branch.
            if (powerLevel >= 0 && powerLevel < 100)
            {
                // Every projectile starts just above the player's top edge. Its y is the player's
                // centre plus half the player's height, plus half the prefab's height, plus 0.1.
                // Its z is 0.1 behind the player.
                GameObject fire = Instantiate(fires[proIndex],
                        new Vector3(transform.position.x,
                            transform.position.y + transform.localScale.y / 2 + fires[proIndex].transform.localScale.y / 2 + initialValue,
                            transform.position.z + 0.1f),
                        transform.rotation);
                fire.transform.DOScaleX(0.4f, spreadBase * 0.0005f);
                fire.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 10f);
            }
            else if (powerLevel >= 100 && powerLevel < 200)
            {
                GameObject fire, fire2;
                fire = Instantiate(fires[proIndex],
                    new Vector3(transform.position.x,
                        transform.position.y + transform.localScale.y / 2 + fires[proIndex].transform.localScale.y / 2 + initialValue,
                        transform.position.z + 0.1f),
                    transform.rotation);
                fire2 = Instantiate(fires[proIndex],
                    new Vector3(transform.position.x,
                        transform.position.y + transform.localScale.y / 2 + fires[proIndex].transform.localScale.y / 2 + initialValue,
                        transform.position.z + 0.1f),
                    transform.rotation);
                // Two shots fan out to 0.06 on either side of the player's x at the moment of
                // firing. The x tween and the upward velocity act together, so each shot spreads
                // sideways while it rises.
                fire.transform.DOScaleX(0.4f, spreadBase * 0.0008f);
                fire.transform.DOMoveX(transform.position.x - 0.06f, spreadBase * 0.0008f);
                fire2.transform.DOScaleX(0.4f, spreadBase * 0.0008f);
                fire2.transform.DOMoveX(transform.position.x + 0.06f, spreadBase * 0.0008f);
                fire.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 10f);
                fire2.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 10f);
            }
            else if (powerLevel >= 200 && powerLevel < 300)
            {
                GameObject fire, fire2, fire3;
                fire = Instantiate(fires[proIndex],
                    new Vector3(transform.position.x,
                        transform.position.y + transform.localScale.y / 2 + fires[proIndex].transform.localScale.y / 2 + initialValue,
                        transform.position.z + 0.1f),
                    transform.rotation);
                fire2 = Instantiate(fires[proIndex],
                    new Vector3(transform.position.x,
                        transform.position.y + transform.localScale.y / 2 + fires[proIndex].transform.localScale.y / 2 + initialValue,
                        transform.position.z + 0.1f),
                    transform.rotation);
                fire3 = Instantiate(fires[proIndex],
                    new Vector3(transform.position.x,
                        transform.position.y + transform.localScale.y / 2 + fires[proIndex].transform.localScale.y / 2 + initialValue,
                        transform.position.z + 0.1f),
                    transform.rotation);
                // With three shots, the first stays centred and narrows, and the other two move
                // out to ±0.11.
                fire.transform.DOScaleX(0.4f, spreadBase * 0.0008f);
                fire2.transform.DOScaleX(0.4f, spreadBase * 0.0008f);
                fire2.transform.DOMoveX(transform.position.x - 0.11f, spreadBase * 0.0008f);
                fire3.transform.DOScaleX(0.4f, spreadBase * 0.0008f);
                fire3.transform.DOMoveX(transform.position.x + 0.11f, spreadBase * 0.0008f);
                fire.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 10f);
                fire2.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 10f);
                fire3.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 10f);
            }
            else if (powerLevel >= 300 && powerLevel < 400)
            {
                GameObject fire, fire2, fire3, fire4;
                fire = Instantiate(fires[proIndex],
                    new Vector3(transform.position.x,
                        transform.position.y + transform.localScale.y / 2 + fires[proIndex].transform.localScale.y / 2 + initialValue,
                        transform.position.z + 0.1f),
                    transform.rotation);
                fire2 = Instantiate(fires[proIndex],
                    new Vector3(transform.position.x,
                        transform.position.y + transform.localScale.y / 2 + fires[proIndex].transform.localScale.y / 2 + initialValue,
                        transform.position.z + 0.1f),
                    transform.rotation);
                fire3 = Instantiate(fires[proIndex],
                    new Vector3(transform.position.x,
                        transform.position.y + transform.localScale.y / 2 + fires[proIndex].transform.localScale.y / 2 + initialValue,
                        transform.position.z + 0.1f),
                    transform.rotation);
                fire4 = Instantiate(fires[proIndex],
                    new Vector3(transform.position.x,
                        transform.position.y + transform.localScale.y / 2 + fires[proIndex].transform.localScale.y / 2 + initialValue,
                        transform.position.z + 0.1f),
                    transform.rotation);
                // Four shots form two pairs, an inner pair at ±0.06 and an outer pair at ±0.17,
                // with none in the centre.
                fire.transform.DOScaleX(0.4f, spreadBase * 0.0008f);
                fire.transform.DOMoveX(transform.position.x - 0.06f, spreadBase * 0.0008f);
                fire2.transform.DOScaleX(0.4f, spreadBase * 0.0008f);
                fire2.transform.DOMoveX(transform.position.x - 0.17f, spreadBase * 0.0008f);
                fire3.transform.DOScaleX(0.4f, spreadBase * 0.0008f);
                fire3.transform.DOMoveX(transform.position.x + 0.06f, spreadBase * 0.0008f);
                fire4.transform.DOScaleX(0.4f, spreadBase * 0.0008f);
                fire4.transform.DOMoveX(transform.position.x + 0.17f, spreadBase * 0.0008f);
                fire.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 10f);
                fire2.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 10f);
                fire3.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 10f);
                fire4.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 10f);
            }
            else
            {
                GameObject fire, fire2, fire3, fire4, fire5;
                fire = Instantiate(fires[proIndex],
                    new Vector3(transform.position.x,
                        transform.position.y + transform.localScale.y / 2 + fires[proIndex].transform.localScale.y / 2 + initialValue,
                        transform.position.z + 0.1f),
                    transform.rotation);
                fire2 = Instantiate(fires[proIndex],
                    new Vector3(transform.position.x,
                        transform.position.y + transform.localScale.y / 2 + fires[proIndex].transform.localScale.y / 2 + initialValue,
                        transform.position.z + 0.1f),
                    transform.rotation);
                fire3 = Instantiate(fires[proIndex],
                    new Vector3(transform.position.x,
                        transform.position.y + transform.localScale.y / 2 + fires[proIndex].transform.localScale.y / 2 + initialValue,
                        transform.position.z + 0.1f),
                    transform.rotation);
                fire4 = Instantiate(fires[proIndex],
                    new Vector3(transform.position.x,
                        transform.position.y + transform.localScale.y / 2 + fires[proIndex].transform.localScale.y / 2 + initialValue,
                        transform.position.z + 0.1f),
                    transform.rotation);
                fire5 = Instantiate(fires[proIndex],
                    new Vector3(transform.position.x,
                        transform.position.y + transform.localScale.y / 2 + fires[proIndex].transform.localScale.y / 2 + initialValue,
                        transform.position.z + 0.1f),
                    transform.rotation);
                // Five shots use a narrower 0.35 width and the shorter 0.0005 factor. One stays
                // centred and the others spread to ±0.1 and ±0.2.
                fire.transform.DOScaleX(0.35f, spreadBase * 0.0005f);
                fire2.transform.DOScaleX(0.35f, spreadBase * 0.0005f);
                fire2.transform.DOMoveX(transform.position.x - 0.1f, spreadBase * 0.0005f);
                fire3.transform.DOScaleX(0.35f, spreadBase * 0.0005f);
                fire3.transform.DOMoveX(transform.position.x - 0.2f, spreadBase * 0.0005f);
                fire4.transform.DOScaleX(0.35f, spreadBase * 0.0005f);
                fire4.transform.DOMoveX(transform.position.x + 0.1f, spreadBase * 0.0005f);
                fire5.transform.DOScaleX(0.35f, spreadBase * 0.0005f);
                fire5.transform.DOMoveX(transform.position.x + 0.2f, spreadBase * 0.0005f);
                fire.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 10f);
                fire2.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 10f);
                fire3.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 10f);
                fire4.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 10f);
                fire5.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 10f);
            }
        }
        // The flash plays two thirds of the player's height above its centre, no matter which
        // branch fired.
        ParticleManager.Instance.PlayFireFlash(new Vector3(transform.position.x, transform.position.y + (transform.localScale.y / 3) * 2, transform.position.z));
    }
}
