/*
 * Runs the play side of the player: tutorial step changes, the offline coin reward, coin and score
 * display, input handling by game state, ball spawning and player movement. Input flows through
 * HandleInput, which moves the player through MovePlayerTo and fires on a timer. Shared fields
 * such as status, offlineReward, fireTimer, startPosition and moveSequence carry state between
 * calls. ShowOfflineReward must set offlineReward before either collect handler pays it out, and
 * both collect handlers restart the offline clock. GenerateBallsStrategy keeps calling SpawnBall
 * on a timer while the game is in play, and each spawn lowers a shared sorting order held in
 * GameConfig.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using TMPro;

public partial class PlayerController : MonoBehaviour {

    /// <summary>
    /// Ends the finger step and starts the upgrade step. The finger objects and the first two masks
    /// are destroyed rather than hidden, so this runs once and cannot be undone.
    /// </summary>
    public void ShowUpgradeTutorial() {

        Destroy(fingerTutorialText.gameObject);
        Destroy(fingerTutorialImage.gameObject);
        Destroy(tutorialMask1);
        Destroy(tutorialMask2);

        tutorialMask3.SetActive(true);
        upgradeTutorialText.gameObject.SetActive(true);
        upgradeTutorialImage.gameObject.SetActive(true);
        // The text grows to 1.1 over 1s and shrinks back over 1s, repeating forever because
        // SetLoops(-1) is infinite. The sequence is not kept, so nothing in this file stops it.
        Sequence upgradeTextPulse = DOTween.Sequence();
        upgradeTextPulse.Append(upgradeTutorialText.transform.DOScale(1.1f, 1f));
        upgradeTextPulse.Append(upgradeTutorialText.transform.DOScale(1f, 1f));
        upgradeTextPulse.SetLoops(-1);

        Sequence fireLoop = DOTween.Sequence();
        float firePos = fireTutorial.transform.localPosition.y;
        // The shot rises 250 above its start and snaps back.
        fireLoop.Append(fireTutorial.transform.DOLocalMoveY(firePos + 250, 0.3f).SetEase(Ease.Linear));
        // The near-instant return makes each cycle about 0.31s: a linear rise, then a jump back to
        // the start.
        fireLoop.Append(fireTutorial.transform.DOLocalMoveY(firePos, 0.01f).SetEase(Ease.Linear));
        fireLoop.SetLoops(-1);

    }

    /// <summary>
    /// Must follow ShowUpgradeTutorial, since it destroys that step's objects. The fireTutorial
    /// loop started there is not touched and keeps running.
    /// </summary>
    public void ShowTapTutorial()
    {
        Destroy(upgradeTutorialText.gameObject);
        Destroy(upgradeTutorialImage.gameObject);
        Destroy(tutorialMask3);
        tutorialMask4.SetActive(true);
        tapTutorialText.gameObject.SetActive(true);

        Sequence tapTextPulse = DOTween.Sequence();
        tapTextPulse.Append(tapTutorialText.transform.DOScale(1.1f, 1f));
        tapTextPulse.Append(tapTutorialText.transform.DOScale(1f, 1f));
        tapTextPulse.SetLoops(-1);
    }


    /// <summary>
    /// Refreshes visuals and text in a fixed order. The offline reward and daily check run only on
    /// first launch, and ShowOfflineReward clears firstLaunch, so later calls skip both.
    /// </summary>
    public void RefreshGameState()
    {
        PlayRecoil();
        StartFingerTween();
        StartWheelTweens();
        RefreshSettings();
        RefreshUpgradeTexts();
        RefreshUi();
        RefreshCoinText();
        if (GameConfig.GetInstance().firstLaunch)
        {
            ShowOfflineReward();
            CheckDailyReset();
        }


    }


    /// <summary>
    /// Waits until the end of the frame, then hides every object tagged offlinePannel. The tag
    /// search finds only active objects, so panels that are already hidden are skipped.
    /// </summary>
    IEnumerator disactiveOfflinePannel()
    {
        yield return new WaitForEndOfFrame();
        GameObject[] objs = GameObject.FindGameObjectsWithTag("offlinePannel");
        foreach (GameObject obj in objs)
        {
            obj.SetActive(false);

        }
    }

    /// <summary>
    /// Counts one check-in per new day. Only the day-of-year is stored, so the same date in a later
    /// year counts as already checked. For example, a stored 45 and today 46 adds one check-in,
    /// stores 46 and re-checks achievements.
    /// </summary>
    public void CheckDailyReset()
    {
        System.DateTime today = System.DateTime.Today;

        int day = GameProgress.GetInstance().GetLastCheckin();
        // Compares day-of-year only: any day other than the stored one counts.
        if (today.DayOfYear != day)
        {
            GameProgress.GetInstance().AddCheckedNum(1);
            GameProgress.GetInstance().SetLastCheckin(today.DayOfYear);
            CheckAchievements();
        }
    }

    /// <summary>
    /// Works out the reward for time spent away and shows the panel. The string "null" marks that
    /// no timestamp was saved, and then nothing happens beyond clearing firstLaunch.
    /// </summary>
    public void ShowOfflineReward()
    {
        GameConfig.GetInstance().firstLaunch = false;

        string offlineDateString = GameProgress.GetInstance().GetTimeStamp();
       
        if(offlineDateString != "null") 
        {
            // The stored earning level divided by 10. For example, 15 gives 1.5.
            float multiple = GameProgress.GetInstance().GetOfflineEarning() / 10f;

            string dateString = GameProgress.GetInstance().GetUnixTimeNow();
           

            // Seconds since the saved Unix timestamp. int.Parse needs both strings to be whole
            // numbers.
            int offlineTime = int.Parse(dateString) - int.Parse(offlineDateString);


            // Gaps under five minutes show no panel and only move the saved timestamp to now,
            // leaving offlineReward unchanged.
            if (offlineTime >= 300)
            {
                offlinePannel.SetActive(true);
                if (GameProgress.GetInstance().IsNewUser())
                {
                    GameProgress.GetInstance().MarkNotNewUser();
                }
                adsBridge.Call<bool>("isRewardReady", new object[] { "offline" });

                // Integer division gives whole minutes before scaling, and the multiplier is
                // truncated. For example, 600s is 10 minutes, giving (int)(29.26 + 1.1247) = 30,
                // and a multiple of 1.5 truncates to 1, giving 30. A multiple below 1 truncates to
                // 0, so the reward becomes 0.
                offlineReward = (int)(offlineTime / 60 * 2.926f + 1.1247f) * (int)multiple;
                
                // Small rewards get a flat +10, so the 30 above becomes 40 and a zero reward
                // becomes 10.
                if (offlineReward < 50)
                {
                    offlineReward = offlineReward + 10;
                }

                // The cap rounds the multiple up, not down: 1.5 gives a cap of 100. A reward over
                // the cap is replaced by a random int from 45×cap up to, but not including,
                // 50×cap.
                int capMultiple = (int)Mathf.Ceil(multiple);
                if (offlineReward > 50 * capMultiple)
                {
                    offlineReward = UnityEngine.Random.Range(45 * capMultiple, 50 * capMultiple);
                }

                SetFormattedValue(offlineCoin, offlineReward);
            }
            else
            {
                GameProgress.GetInstance().SetTimeStamp(GameProgress.GetInstance().GetUnixTimeNow());
            }
        }
        
    }

    /// <summary>
    /// Pays the single reward and restarts the offline clock from now, so the next absence is
    /// measured from this collection. The panel hides at the end of the frame.
    /// </summary>
    public void collectButtonClick()
    {
        AddCoins(offlineReward);
        GameProgress.GetInstance().SetTimeStamp(GameProgress.GetInstance().GetUnixTimeNow());

        ApplyStatePanels();

        PlayCoinParticles();
        StartCoroutine(disactiveOfflinePannel());
    }

    /// <summary>
    /// Adds no coins. It sets settingKind and asks the ads bridge to show a reward ad. The doubled
    /// payout is done separately by CollectOfflineDouble.
    /// </summary>
    public void doubleCollectButtonClick()
    {
        GameConfig.GetInstance().settingKind = GameConfig.SettingKind.Second;
        adsBridge.Call("sendToRemoteAds", new object[] { "button_reward_offline_click" });
        adsBridge.Call("showReward", new object[] { "ad_reward_offline_show", "ad_reward_offline_click" });
    }

    /// <summary>
    /// Pays twice offlineReward and resets the timestamp, like the single collect, but starts the
    /// coin effect one frame later.
    /// </summary>
    public void CollectOfflineDouble()
    {
        AddCoins(offlineReward * 2);
        GameProgress.GetInstance().SetTimeStamp(GameProgress.GetInstance().GetUnixTimeNow());

        ApplyStatePanels();
        StartCoroutine(playOfflineParticle());
        StartCoroutine(disactiveOfflinePannel());

    }

    /// <summary>
    /// Yields once, so the particles start on the next frame rather than the current one.
    /// </summary>
    IEnumerator playOfflineParticle()
    {
       
        yield return null;
        PlayCoinParticles();
    }


    /// <summary>
    /// Converts the top edge of the screen to a world Y and passes it as the height for the coin
    /// collect effect.
    /// </summary>
    public void PlayCoinParticles()
    {
        float worldYPos = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0)).y;

        ParticleManager.Instance.PlayCollectEffect(worldYPos);
        AudioManager.Instance.OfflineFlyCoin();
    }

    /// <summary>
    /// The score always grows, but the label and its pop animation update only in Playing.
    /// AddScore(0) therefore just refreshes the label.
    /// </summary>
    public void AddScore(float num)
    {

        currentScore += num;

        if (status == PlayerState.Playing)
        {
            RefreshScoreText();
        }
        
        
    }


    /// <summary>
    /// Reads the saved coins, adds num and writes the sum back before redrawing. A negative num
    /// spends coins.
    /// </summary>
    public void AddCoins(float num)
    {
        float coins = GameProgress.GetInstance().GetCurrentCoins();
        coins += num;
        GameProgress.GetInstance().SetCurrentCoins(coins);
        RefreshCoinText();
    }

    /// <summary>
    /// Shows the raw float, then scales the label to 1.2 and back over 0.2s in total.
    /// </summary>
    public void RefreshScoreText()
    {
        PlayingScore.text = currentScore.ToString();
        Sequence scorePop = DOTween.Sequence();
        scorePop.Append(PlayingScore.transform.DOScale(1.2f, 0.1f));
        scorePop.Append(PlayingScore.transform.DOScale(1f, 0.1f));
    }

    

    /// <summary>
    /// Shortens the coin total to three-digit groups with a suffix and moves the label's x relative
    /// to the screen's right edge. For example, 1,234,567 divides twice to 1.234567 with coinNum 2
    /// and shows "1.23M".
    /// </summary>
    public void RefreshCoinText()
    {
        float coins = GameProgress.GetInstance().GetCurrentCoins();
        int coinNum = 0;

        // The test uses the value rounded to two decimals, so 999.996 counts as 1000 and shows as
        // "1.00K" instead of "1000.00".
        while (float.Parse(coins.ToString("f2")) >= 1000)
        {
            coins /= 1000;
            coinNum++;
        }

        float offsetCoin;
        // Scaled values of three whole digits get 10 more pixels of left offset to fit the wider
        // text.
        if (coins >= 100)
        {
            offsetCoin = Screen.width - 76;
        }
        else
        {
            offsetCoin = Screen.width - 66;
        }


        // Below 1000 the unscaled float is printed with no fixed decimals.
        if (coinNum == 0)
        {
            coinText.transform.position = new Vector3(Screen.width - 10, coinText.transform.position.y, coinText.transform.position.z);

            coinText.text = coins.ToString();

        }
        else if (coinNum == 1)
        {
            coinText.transform.position = new Vector3(offsetCoin, coinText.transform.position.y, coinText.transform.position.z);

            coinText.text = coins.ToString("f2") + "K";
        }
        else if (coinNum == 2)
        {
            coinText.transform.position = new Vector3(offsetCoin, coinText.transform.position.y, coinText.transform.position.z);

            coinText.text = coins.ToString("f2") + "M";
        }
        else if (coinNum == 3)
        {
            coinText.transform.position = new Vector3(offsetCoin, coinText.transform.position.y, coinText.transform.position.z);

            coinText.text = coins.ToString("f2") + "KM";
        }
        else if (coinNum == 4)
        {
            coinText.transform.position = new Vector3(offsetCoin - 10, coinText.transform.position.y, coinText.transform.position.z);

            coinText.text = coins.ToString("f2") + "MM";
        }
        else if (coinNum >= 5)
        {

            coinText.transform.position = new Vector3(Screen.width - 10, coinText.transform.position.y, coinText.transform.position.z);

            coinText.text = "INF";

        }
    }


    /// <summary>
    /// Handles input for the current status. fireTimer adds Time.deltaTime, so it expects one call
    /// per frame.
    /// </summary>
    public void HandleInput()
    {
        

        if (status == PlayerState.Playing || status == PlayerState.Continue)
        {

            #region Recognize_By_Mouse

            // Dragging needs exactly one touch as well as the mouse button. With zero touches the
            // player does not move, but holding still fires.
            if (Input.GetMouseButtonDown(0) && Input.touchCount == 1)
            {
                startPosition = Input.mousePosition;
            }


            if (Input.GetMouseButton(0))
            {
                if (Input.touchCount == 1)
                {
                    if (startPosition != Input.mousePosition)
                    {
                        // Only pops the score label; it adds no points.
                        AddScore(0);

                        startPosition = Input.mousePosition;

                        MovePlayerTo(startPosition);
                    }
                }


                // The fire interval in 1/120-second units shrinks by 1.5 per fire-speed level and
                // stops at 7. For example, fireSpeed 20 at level 4 gives 14/120 ≈ 0.117s, and
                // level 10 is held at 7/120 ≈ 0.058s.
                float interval = fireSpeed - GameProgress.GetInstance().GetFireSpeed() * 1.5f;
                if (interval <= 7f)
                {
                    interval = 7f;
                }

                if (fireTimer >= interval / 120f)
                {
                    fireTimer = 0;
                    PlayRecoil();
                    AudioManager.Instance.TapToDestoryBlock();
                    SpawnFireEffects();
                }

                // The timer grows after the check, so a shot fires on the first frame the timer
                // reaches the interval.
                fireTimer += Time.deltaTime;
            }

            #endregion
        }
        else if (status == PlayerState.GameOverShown)
        {
            if (Input.GetMouseButtonUp(0))
            {
                // Uses the first touch's position. Only a release away from UI reloads the scene,
                // and status changes to Reloading before the load.
                if (!ScreenExtension.Instance.IsPointerOverGameObject(Input.GetTouch(0).position))
                {
                    status = PlayerState.Reloading;
                    SceneManager.LoadScene("GameScene");
                }
            }
        }
        else if (status == PlayerState.PreGameOver)
        {
            if (Input.GetMouseButtonUp(0))
            {
                if (!ScreenExtension.Instance.IsPointerOverGameObject(Input.GetTouch(0).position))
                {
                    ShowGameOverResults();
                }
            }
        }
        else if (status == PlayerState.Reloading)
        {
            // A press on empty space resumes play.
            if (Input.GetMouseButtonDown(0))
            {
                if (!ScreenExtension.Instance.IsPointerOverGameObject(Input.GetTouch(0).position))
                {
                    status = PlayerState.Playing;
                    ApplyStatePanels();
                }
            }
        }
        else if (status == PlayerState.Start)
        {
            if (Input.GetMouseButtonUp(0))
            {
                // Unlike the other branches, this test is not negated: only taps over UI move the
                // tutorial on.
                if (ScreenExtension.Instance.IsPointerOverGameObject(Input.GetTouch(0).position))
                {
                    tutorialStep++;
                    ApplyStatePanels();
                }
            }
        }

    }


    /// <summary>
    /// Weights balls by size: s=1, m=2, l=4, xl=8. It spawns when the total is under 6. For
    /// example, one l and one s make 5 and spawn, while one l and one m make 6 and do not. It then
    /// waits 3s and runs again, stopping once status leaves Playing and Continue.
    /// </summary>
    private IEnumerator GenerateBallsStrategy()
    {
        yield return new WaitForEndOfFrame();
        if (status == PlayerState.Playing || status == PlayerState.Continue)
        {

          
            int ballsSum = 0;
            ballsSum += GameObject.FindGameObjectsWithTag("Ball_s").Length;
            ballsSum += GameObject.FindGameObjectsWithTag("Ball_m").Length * 2;
            ballsSum += GameObject.FindGameObjectsWithTag("Ball_l").Length * 4;
            ballsSum += GameObject.FindGameObjectsWithTag("Ball_xl").Length * 8;
            if (ballsSum < 6)
            {
                
                SpawnBall();

            }


            yield return new WaitForSeconds(3);

            yield return StartCoroutine(GenerateBallsStrategy());
        }
       
    }


    /// <summary>
    /// The previous move is killed first, even when the new target is rejected. An out-of-range
    /// target therefore stops the player where it is instead of clamping it.
    /// </summary>
    public void MovePlayerTo(Vector3 pos)
    {
        moveSequence.Kill();
        moveSequence = DOTween.Sequence();

        Vector3 worldPos_IgnoreShake = Camera.main.ScreenToWorldPoint(pos);

        // Accepts only targets that keep the player's half-width, taken from its x scale, inside
        // ±screenHalfWidth.
        if (worldPos_IgnoreShake.x < screenHalfWidth - transform.localScale.x / 2)
        {
            if (worldPos_IgnoreShake.x > -screenHalfWidth + transform.localScale.x / 2)
            {
                moveSequence
                .Append(transform.DOMove(new Vector3(worldPos_IgnoreShake.x, transform.position.y, transform.position.z), playerMoveDuration).SetEase(Ease.Linear));
            }
        }
    }


    /// <summary>
    /// Makes one ball just off-screen at y=3 and tweens it to the centre. Its value sets the labels
    /// and sprite band, and its size is chosen at random.
    /// </summary>
    public void SpawnBall()
    {
        // The int overloads give a side of 0 or 1 and a size index from 0 to 3.
        launchSide = Random.Range(0, 2);
        int ball_Index = Random.Range(0, 4);

        int skin = GameProgress.GetInstance().GetSkin();
        float ballNum = Random.Range(CalculateBallCount(), CalculateMaxValue());


        // Values under 5 are held to the two smallest prefabs.
        if (ballNum < 5 && ball_Index > 1)
        {
            ball_Index = 1;
        }


        if (launchSide == 0) {
            
            // Skins 8, 9 and 12 use the second prefab and sprite sets throughout.
            if (skin == 8 || skin == 9 || skin == 12)
            {
                // Side 0 puts the ball's near edge on the right border; side 1 mirrors this on the
                // left.
                activeBall = Instantiate(balls2[ball_Index], new Vector3(screenHalfWidth + balls2[ball_Index].transform.localScale.x / 2, 3f, 0), transform.rotation);
            }

            else {
                activeBall = Instantiate(balls[ball_Index], new Vector3(screenHalfWidth + balls[ball_Index].transform.localScale.x / 2, 3f, 0), transform.rotation);
            }

        } else if (launchSide == 1) {

            if (skin == 8 || skin == 9 || skin == 12)
            {
                activeBall = Instantiate(balls2[ball_Index], new Vector3(-screenHalfWidth - balls2[ball_Index].transform.localScale.x / 2, 3f, 0), transform.rotation);
            }

            else {
                activeBall = Instantiate(balls[ball_Index], new Vector3(-screenHalfWidth - balls[ball_Index].transform.localScale.x / 2, 3f, 0), transform.rotation);
            }
        }

        // The ball starts kinematic, so physics does not affect it while it slides in.
        activeBall.GetComponent<Rigidbody2D>().isKinematic = true;
        TextMeshPro balls_TMPro = activeBall.GetComponentInChildren<TextMeshPro>();
        TextMesh ball_TMTe = activeBall.GetComponentInChildren<TextMesh>();

        
        // The TextMesh and UI Text show the full value rounded up. Only the TextMeshPro label is
        // shortened.
        ball_TMTe.text = Mathf.Ceil(ballNum).ToString();

        Text ball_UITe = activeBall.GetComponent<Text>();
        ball_UITe.text = Mathf.Ceil(ballNum).ToString();

        int tempBallNumMulti = 0;
        float labelNum = ballNum;

        // For example, 2500 scales to 2.5 at level 1.
        while (labelNum >= 1000)
        {
            labelNum /= 1000;
            tempBallNumMulti++;
        }
        // Only levels 0 and 1 get a label. For values of 1,000,000 or more the TextMeshPro text is
        // left as the prefab had it. A level-1 label shows the scaled value, e.g. 1234 becomes
        // 1.234, shown as "1.2K".
        if (tempBallNumMulti == 0)
        {
            balls_TMPro.text = Mathf.Ceil(labelNum).ToString();
        }
        else if (tempBallNumMulti == 1)
        {
            balls_TMPro.text = labelNum.ToString("f1") + "K";
        }


        
        // Sets the sprite's draw size to the ball's transform scale.
        activeBall.GetComponent<SpriteRenderer>().size = new Vector2(activeBall.transform.localScale.x, activeBall.transform.localScale.y);


        // Sprite bands compare the full value against tenths of the maximum.
        // The bands are 0–10%, 10–20%, 20–30%, 30–40%, 40–60%, 60–80% and above 80%.
        float maxValue = CalculateMaxValue();
        // Example: maxValue 100 and ballNum 35 match the 30–40 band and use sprite 3. An exact 40
        // also falls in that band because the upper bounds are inclusive. A negative value matches
        // no band and keeps the prefab's sprite.
        if (ballNum >= 0 && ballNum <= maxValue / 10)
        {
            if (skin == 8 || skin == 9 || skin == 12)
            {
                activeBall.GetComponent<SpriteRenderer>().sprite = sprites2[0];
            }
            else {
                activeBall.GetComponent<SpriteRenderer>().sprite = sprites[0];
            }
        }
        else if (ballNum > maxValue / 10 && ballNum <= maxValue / 10 * 2)
        {
            if (skin == 8 || skin == 9 || skin == 12)
            {
                activeBall.GetComponent<SpriteRenderer>().sprite = sprites2[1];
            }
            else
            {
                activeBall.GetComponent<SpriteRenderer>().sprite = sprites[1];
            }
        }
        else if (ballNum > maxValue / 10 * 2 && ballNum <= maxValue / 10 * 3)
        {
            if (skin == 8 || skin == 9 || skin == 12)
            {
                activeBall.GetComponent<SpriteRenderer>().sprite = sprites2[2];
            }
            else
            {
                activeBall.GetComponent<SpriteRenderer>().sprite = sprites[2];
            }
        }
        else if (ballNum > maxValue / 10 * 3 && ballNum <= maxValue / 10 * 4)
        {
            if (skin == 8 || skin == 9 || skin == 12)
            {
                activeBall.GetComponent<SpriteRenderer>().sprite = sprites2[3];
            }
            else
            {
                activeBall.GetComponent<SpriteRenderer>().sprite = sprites[3];
            }
        }
        else if (ballNum > maxValue / 10 * 4 && ballNum <= maxValue / 10 * 6)
        {
            if (skin == 8 || skin == 9 || skin == 12)
            {
                activeBall.GetComponent<SpriteRenderer>().sprite = sprites2[4];
            }
            else
            {
                activeBall.GetComponent<SpriteRenderer>().sprite = sprites[4];
            }
        }
        else if (ballNum > maxValue / 10 * 6 && ballNum <= maxValue / 10 * 8)
        {
            if (skin == 8 || skin == 9 || skin == 12)
            {
                activeBall.GetComponent<SpriteRenderer>().sprite = sprites2[5];
            }
            else
            {
                activeBall.GetComponent<SpriteRenderer>().sprite = sprites[5];
            }
        }
        else if (ballNum > maxValue / 10 * 8)
        {
            if (skin == 8 || skin == 9 || skin == 12)
            {
                activeBall.GetComponent<SpriteRenderer>().sprite = sprites2[6];
            }
            else
            {
                activeBall.GetComponent<SpriteRenderer>().sprite = sprites[6];
            }
        }



        // Each spawn lowers the shared order by one and saves it, so a newer ball draws behind
        // older ones.
        int sort_Index = GameConfig.GetInstance().ballSortingOrder - 1;
        activeBall.GetComponent<SpriteRenderer>().sortingOrder = sort_Index;
        balls_TMPro.sortingOrder = sort_Index;

        GameConfig.GetInstance().ballSortingOrder = sort_Index;

        // Tweens to x=0 over 2s without waiting. The ball stays kinematic here.
        activeBall.transform.DOMove(new Vector3(0, 3f, 0), 2);



    }
}
