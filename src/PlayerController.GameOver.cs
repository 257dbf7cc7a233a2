/*
 * Runs the end-of-round flow and the first-run tutorial for the player. ApplyStatePanels reads the
 * shared status field, sets the panels for it and starts that state's next step. A ball trigger
 * while Playing pauses every tween and starts GameOver, which sets Dying, freezes the balls,
 * flashes the player and the ball red, lets them move again and calls ApplyStatePanels; in Dying
 * that runs setPreGameOver. setPreGameOver either asks whether a continue reward is ready or goes
 * straight to ShowGameOverResults. ShowGameOverResults ranks the score against the best, session
 * and daily records, sets GameOverShown and starts a timer that reloads the scene.
 */
using System;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public partial class PlayerController : MonoBehaviour
{
    /// <summary>
    /// Each branch sets panel visibility before starting its action, so the action runs with the
    /// right panels showing. Playing and Continue do the same thing. GameOverShown leaves
    /// PlayPannel as it was. default(PlayerState) is the enum's zero value and leads to the menu
    /// and the tutorial.
    /// </summary>
    public void ApplyStatePanels(){
        if (status == PlayerState.Reloading){
            PlayPannel.SetActive(false);
            GameOverPannel.SetActive(false);
            RefreshGameState();
        }else if (status == PlayerState.Playing){
            PlayPannel.SetActive(true);
            GameOverPannel.SetActive(false);
            StartNewGame();
        }else if(status == PlayerState.Dying){
            PlayPannel.SetActive(false);
            GameOverPannel.SetActive(false);
            setPreGameOver();
        }else if (status == PlayerState.GameOverShown){
            MenuPannel.SetActive(false);
            GameOverPannel.SetActive(true);
        }else if (status == PlayerState.Continue){
            PlayPannel.SetActive(true);
            GameOverPannel.SetActive(false);
            StartNewGame();
        }else if (status == default(PlayerState)){
            PlayPannel.SetActive(false);
            MenuPannel.SetActive(true);
            GameOverPannel.SetActive(false);
            AdvanceTutorial();
        }
    }
    /// <summary>
    /// Ball hits only count while Playing. A coin's name is set to "added" the first time it is
    /// counted, so a second trigger on the same coin object adds nothing.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (status == PlayerState.Playing)
        {
            if (coll.gameObject.tag == "Ball_s" || coll.gameObject.tag == "Ball_m" || coll.gameObject.tag == "Ball_l" || coll.gameObject.tag == "Ball_xl")
            {
                // Every tween is paused first; GameOver later restarts only the coin, cloud, stage
                // and ball tweens.
                DOTween.PauseAll();
                AudioManager.Instance.playFailSound();
                StartCoroutine(GameOver(coll.gameObject));
            }
            else if (coll.gameObject.tag == "Coin_y" && coll.gameObject.name != "added")
            {
                coll.gameObject.name = "added";
                AudioManager.Instance.playCoinSound();
                // The value is ceil(rate * 0.01 + 0.9): a rate of 0 gives ceil(0.9) = 1, a rate of
                // 50 gives ceil(1.4) = 2, and a rate of 250 gives ceil(3.4) = 4.
                int value = (int)Mathf.Ceil((GameProgress.GetInstance().GetCoinsRate() * 0.01f) + 0.9f);
                // coinsCollected is the round's own total and is kept apart from AddCoins;
                // ClaimDoubleCoins later pays it out twice more.
                coinsCollected += value;
                ShowCoinValue(coll.gameObject, value);
                AddCoins(value);
            }
        }
        else if (status != PlayerState.Reloading)
        {
            if (status == PlayerState.Dying || status == PlayerState.GameOverShown)
            {
                // Coins still count while dying or on the game-over screen, so the bonus total in
                // coinsCollected keeps growing after the hit.
                if (coll.gameObject.tag == "Coin_y" && coll.gameObject.name != "added")
                {
                    coll.gameObject.name = "added";
                    AudioManager.Instance.playCoinSound();
                    int value = (int)Mathf.Ceil((GameProgress.GetInstance().GetCoinsRate() * 0.01f) + 0.9f);
                    coinsCollected += value;
                    ShowCoinValue(coll.gameObject, value);
                    AddCoins(value);
                }

            }
        }
    }
    /// <summary>
    /// Status is set to Dying at once, and OnTriggerEnter2D only handles balls while Playing, so a
    /// second ball hit cannot start this coroutine again.
    /// </summary>
    IEnumerator GameOver(GameObject col)
    {
        status = PlayerState.Dying;
        GameConfig.GetInstance().playCount++;

        // The coin tweens restart right after DOTween.PauseAll, so coins keep moving and can still
        // be collected while the balls are frozen.
        GameObject[] coins = GameObject.FindGameObjectsWithTag("Coin_y");
        foreach (GameObject coin in coins)
        {
            coin.transform.DORestart();
        }

        ShakeAndVibrate(1f, 0.08f);
        GameObject[] ballS = GameObject.FindGameObjectsWithTag("Ball_s");
        // Each velocity array is filled in the order the balls were found. The restore loops below
        // walk the same arrays with the counter i, so entry i belongs to the same ball.
        Vector2[] velBallS = new Vector2[ballS.Length];
        int i = 0;

        foreach (GameObject ball in ballS)
        {
            // With gravity at zero and velocity cleared, the ball stays where it is during the
            // flash.
            ball.GetComponent<Rigidbody2D>().gravityScale = 0f;
            velBallS[i] = ball.GetComponent<Rigidbody2D>().velocity;
            ball.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
            ball.transform.DOPause();
            i++;
        }

        GameObject[] ballM = GameObject.FindGameObjectsWithTag("Ball_m");
        Vector2[] velBallM = new Vector2[ballM.Length];

        i = 0;
        foreach (GameObject ball in ballM)
        {
            ball.GetComponent<Rigidbody2D>().gravityScale = 0f;
            velBallM[i] = ball.GetComponent<Rigidbody2D>().velocity;
            ball.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
            ball.transform.DOPause();
            i++;
        }

        GameObject[] ballL = GameObject.FindGameObjectsWithTag("Ball_l");
        Vector2[] velBallL = new Vector2[ballL.Length];

        i = 0;
        foreach (GameObject ball in ballL)
        {
            ball.GetComponent<Rigidbody2D>().gravityScale = 0f;
            velBallL[i] = ball.GetComponent<Rigidbody2D>().velocity;
            ball.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
            ball.transform.DOPause();
            i++;
        }

        GameObject[] ballXL = GameObject.FindGameObjectsWithTag("Ball_xl");
        Vector2[] velBallXL = new Vector2[ballXL.Length];
        i = 0;
        foreach (GameObject ball in ballXL)
        {
            // Only the largest balls are put to sleep as well as stopped; their velocity is saved
            // before Sleep.
            velBallXL[i] = ball.GetComponent<Rigidbody2D>().velocity;
            ball.GetComponent<Rigidbody2D>().Sleep();
            ball.GetComponent<Rigidbody2D>().gravityScale = 0f;
            ball.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
            ball.transform.DOPause();
            i++;
        }

        // The check runs before every colour change because the hit object may be destroyed during
        // a wait. The player and the ball go red, white, red, white, red, white at 0.1-second
        // steps. With the 0.5-second pause that follows, the freeze lasts about one second in all.
        if (col != null)
        {
            col.GetComponentInChildren<TextMeshPro>().color = Color.red;
            playerBody.GetComponent<SpriteRenderer>().color = Color.red;
        }
        yield return new WaitForSeconds(0.1f);
        if (col != null)
        {
            col.GetComponentInChildren<TextMeshPro>().color = Color.white;
            playerBody.GetComponent<SpriteRenderer>().color = Color.white;
        }
        yield return new WaitForSeconds(0.1f);
        if (col != null)
        {
            col.GetComponentInChildren<TextMeshPro>().color = Color.red;
            playerBody.GetComponent<SpriteRenderer>().color = Color.red;
        }
        yield return new WaitForSeconds(0.1f);

        if (col != null)
        {
            col.GetComponentInChildren<TextMeshPro>().color = Color.white;
            playerBody.GetComponent<SpriteRenderer>().color = Color.white;
        }
        yield return new WaitForSeconds(0.1f);
        if (col != null)
        {
            col.GetComponentInChildren<TextMeshPro>().color = Color.red;
            playerBody.GetComponent<SpriteRenderer>().color = Color.red;
        }


        yield return new WaitForSeconds(0.1f);
        if (col != null)
        {
            col.GetComponentInChildren<TextMeshPro>().color = Color.white;
            playerBody.GetComponent<SpriteRenderer>().color = Color.white;
        }

        yield return new WaitForSeconds(0.5f);
        int current = GameProgress.GetInstance().GetSkin();
        // The clouds restart only for skins outside the listed ids; for the listed skins the cloud
        // tweens stay paused.
        if (current != 4 && current != 5 && current != 6 && current != 7 && current != 8 && current != 9 && current != 12)
        {
            GameObject[] clouds = GameObject.FindGameObjectsWithTag("Cloud");
            foreach (GameObject obj in clouds)
            {
                obj.transform.DORestart();
            }
        }

        SkinAnimation.Instance.RestartStageTweens();

        i = 0;
        foreach (GameObject ball in ballS)
        {
            // A ball destroyed during the freeze is skipped, but i still advances so the later
            // balls keep their saved velocities. Gravity becomes 0.5 whatever it was before the
            // freeze.
            if (ball != null)
            {
                ball.GetComponent<Rigidbody2D>().velocity = velBallS[i];
                ball.GetComponent<Rigidbody2D>().gravityScale = 0.5f;
                ball.transform.DORestart();
                // A ball whose saved velocity was zero gets a push of 2 toward the middle: at x =
                // -3 it gets (2, 0), at x = 4 it gets (-2, 0), and at x = 0 it goes right.
                if (ball.GetComponent<Rigidbody2D>().velocity == Vector2.zero)
                {
                    if (ball.transform.position.x <= 0)
                    {
                        ball.GetComponent<Rigidbody2D>().velocity = new Vector2(2, 0);
                    }
                    else
                    {
                        ball.GetComponent<Rigidbody2D>().velocity = new Vector2(-2, 0);
                    }
                }
            }
            i++;
        }

        i = 0;
        foreach (GameObject ball in ballM)
        {
            if (ball != null)
            {
                ball.GetComponent<Rigidbody2D>().velocity = velBallM[i];
                ball.GetComponent<Rigidbody2D>().gravityScale = 0.5f;
                ball.transform.DORestart();
                if (ball.GetComponent<Rigidbody2D>().velocity == Vector2.zero)
                {
                    if (ball.transform.position.x <= 0)
                    {
                        ball.GetComponent<Rigidbody2D>().velocity = new Vector2(2, 0);
                    }
                    else
                    {
                        ball.GetComponent<Rigidbody2D>().velocity = new Vector2(-2, 0);
                    }
                }
            }
            i++;
        }

        i = 0;
        foreach (GameObject ball in ballL)
        {
            if (ball != null)
            {
                ball.GetComponent<Rigidbody2D>().velocity = velBallL[i];
                ball.GetComponent<Rigidbody2D>().gravityScale = 0.5f;
                ball.transform.DORestart();
                if (ball.GetComponent<Rigidbody2D>().velocity == Vector2.zero)
                {
                    if (ball.transform.position.x <= 0)
                    {
                        ball.GetComponent<Rigidbody2D>().velocity = new Vector2(2, 0);
                    }
                    else
                    {
                        ball.GetComponent<Rigidbody2D>().velocity = new Vector2(-2, 0);
                    }
                }
            }
            i++;
        }

        i = 0;
        foreach (GameObject ball in ballXL)
        {
            if (ball != null)
            {
                ball.GetComponent<Rigidbody2D>().velocity = velBallXL[i];
                ball.GetComponent<Rigidbody2D>().gravityScale = 0.5f;
                ball.transform.DORestart();
                if (ball.GetComponent<Rigidbody2D>().velocity == Vector2.zero)
                {
                    if (ball.transform.position.x <= 0)
                    {
                        ball.GetComponent<Rigidbody2D>().velocity = new Vector2(2, 0);
                    }
                    else
                    {
                        ball.GetComponent<Rigidbody2D>().velocity = new Vector2(-2, 0);
                    }
                }
            }
            i++;
        }
        // Status is still Dying here, so ApplyStatePanels hides the play panel and calls
        // setPreGameOver.
        ApplyStatePanels();
    }

    /// <summary>
    /// Shows 5, 4, 3, 2, 1, 0, one second each, which is about six seconds. The loop checks for 3
    /// after that number's second has passed, so tapToSkip appears as 2 comes up. When the count
    /// ends it hides the button and shows the results.
    /// </summary>
    IEnumerator continueButtonCounter()
    {
        continuButton.gameObject.SetActive(true);
        counter.text = "5";
        int timer = int.Parse(counter.text);

        while (timer >= 0)
        {
            counter.text = timer.ToString();
            yield return new WaitForSeconds(1f);
            if (timer == 3)
            {
                tapToSkip.gameObject.SetActive(true);
            }
            timer--;
        }
        continuButton.gameObject.SetActive(false);
        ShowGameOverResults();
    }


    /// <summary>
    /// Leaving Dying at once means ApplyStatePanels' Dying branch does not run again. While the
    /// continue is unused, this reports the session and play time and asks whether a "continue"
    /// reward is ready, and the results are not shown here. Once it is used, it reports the
    /// continue stats and shows the results.
    /// </summary>
    void setPreGameOver()
    {
        status = PlayerState.PreGameOver;
        if (!GameConfig.GetInstance().continueUsed)
        {
            adsBridge.Call("sendToRemoteSessions", "game_sessions");
            adsBridge.Call("sendToRemoteTime", "game_time", playTime);

            adsBridge.Call<bool>("isRewardReady", "continue");
        }
        else
        {
            adsBridge.Call("sendToRemoteContinueSessions", "game_continue_sessions");
            adsBridge.Call("sendToRemoteContinueTime", "game_continue_time", playTime);
            ShowGameOverResults();
        }
    }
    /// <summary>
    /// It waits one frame before playing the new-record effect and sound.
    /// </summary>
    IEnumerator playNewRecordParticle(Vector3 pos)
    {
        yield return null;
        ParticleManager.Instance.PlayNewRecordEffect(pos);
        AudioManager.Instance.playNewRecortSound();
    }
    /// <summary>
    /// It checks the all-time best first; only when that is not beaten does it check the session
    /// top and then the daily record. A later check can overwrite the text set by an earlier one,
    /// so a score that beats both the session top and the daily record ends up showing the
    /// daily-record text.
    /// </summary>
    public void ShowGameOverResults()
    {
        continuButton.gameObject.SetActive(false);
        if (blinkCoroutine != null)
        {
            StopCoroutine(blinkCoroutine);
        }
        GameOverScore.text = currentScore.ToString();

        float prev = GameProgress.GetInstance().GetBestScore();
        Vector3 scale = GameOverBestScore.gameObject.transform.localScale;

        StopCoroutine(shiningNewRecord(GameOverBestScore, scale));
        // The currentScore != 0 test keeps a zero score from ever being a record. For example,
        // with a best of 120 and a score of 150, the best, the session top and today's daily
        // record all become 150.
        if (currentScore > prev && currentScore != 0)
        {
            GameProgress.GetInstance().SetBestScore(currentScore);
            GameConfig.GetInstance().sessionTop = currentScore;
            GameProgress.GetInstance().SetDailyRecord(currentScore.ToString());
            GameProgress.GetInstance().SetDailyRecordDay(DateTime.Now.ToLongDateString());
            GameOverBestScore.text = StringTable.GetInstance.GetText("NewRecord") + " !";
            StartCoroutine(playNewRecordParticle(Camera.main.ScreenToWorldPoint(GameOverScore.transform.position)));
            StartCoroutine(shiningNewRecord(GameOverBestScore, scale));
        }
        else
        {
            GameOverBestScore.text = StringTable.GetInstance.GetText("BestScore") + ": " + prev.ToString();
            // A sessionTop of 0 is taken as no session record yet, so the first finished game sets
            // it silently without the session-record effect.
            if (GameConfig.GetInstance().sessionTop == 0)
            {
                GameConfig.GetInstance().sessionTop = currentScore;
            }
            else if (currentScore > GameConfig.GetInstance().sessionTop && currentScore != 0)
            {
                GameConfig.GetInstance().sessionTop = currentScore;
                GameOverBestScore.text = StringTable.GetInstance.GetText("SessionRecord") + " !";
                StartCoroutine(playNewRecordParticle(Camera.main.ScreenToWorldPoint(GameOverScore.transform.position)));
                StartCoroutine(shiningNewRecord(GameOverBestScore, scale));
            }
            string recordDay = GameProgress.GetInstance().GetDailyRecordDay();
            string dailyRecord = GameProgress.GetInstance().GetDailyRecord();
            string today = DateTime.Now.ToLongDateString();
            if (currentScore != 0)
            {
                // A stored day of "null" or a record of "0" counts as no daily record, so any
                // nonzero score becomes the record. On the same day the score must be strictly
                // greater than the stored record, read as a float. On a different day, the first
                // nonzero score replaces the record.
                if (recordDay != "null" && dailyRecord != "0")
                {
                    if (today == recordDay)
                    {
                        if (currentScore > float.Parse(dailyRecord))
                        {
                            GameOverBestScore.text = StringTable.GetInstance.GetText("DailyRecord") + " !";
                            StartCoroutine(playNewRecordParticle(Camera.main.ScreenToWorldPoint(GameOverScore.transform.position)));
                            StartCoroutine(shiningNewRecord(GameOverBestScore, scale));
                            GameProgress.GetInstance().SetDailyRecord(currentScore.ToString());
                            GameProgress.GetInstance().SetDailyRecordDay(today);
                        }
                    }
                    else
                    {
                        GameOverBestScore.text = StringTable.GetInstance.GetText("DailyRecord") + " !";
                        StartCoroutine(playNewRecordParticle(Camera.main.ScreenToWorldPoint(GameOverScore.transform.position)));
                        StartCoroutine(shiningNewRecord(GameOverBestScore, scale));
                        GameProgress.GetInstance().SetDailyRecord(currentScore.ToString());
                        GameProgress.GetInstance().SetDailyRecordDay(today);
                    }
                }
                else
                {
                    GameOverBestScore.text = StringTable.GetInstance.GetText("DailyRecord") + " !";
                    StartCoroutine(playNewRecordParticle(Camera.main.ScreenToWorldPoint(GameOverScore.transform.position)));
                    StartCoroutine(shiningNewRecord(GameOverBestScore, scale));
                    GameProgress.GetInstance().SetDailyRecord(currentScore.ToString());
                    GameProgress.GetInstance().SetDailyRecordDay(today);
                }
            }
        }
        adsBridge.Call<bool>("isRewardReady", "bonus");
        RefreshCoinText();

        // The status must change before ApplyStatePanels so its GameOverShown branch shows the
        // game-over panel. The handle to the 30-second return is stored so the bonus button and
        // the timer reset can use it.
        status = PlayerState.GameOverShown;
        ApplyStatePanels();
        GameProgress.GetInstance().AddGamesNum(1);
        autoReturnCoroutine = StartCoroutine(autoReturnToMainMenu(30));
        if (!GameProgress.GetInstance().HasNoAds())
            adsBridge.Call<bool>("isInterstitialReady");
    }
    /// <summary>
    /// This only acts after ShowGameOverResults has started a return. It then starts a new
    /// 15-second return and stores its handle.
    /// </summary>
    public void ResetAutoReturnTimer()
    {
        if (autoReturnCoroutine != null)
        {
            autoReturnCoroutine = StartCoroutine(autoReturnToMainMenu(15));
        }
    }
    /// <summary>
    /// Status becomes Reloading before the scene loads, so OnTriggerEnter2D ignores every collision
    /// from then on.
    /// </summary>
    IEnumerator autoReturnToMainMenu(int time)
    {
        yield return new WaitForSeconds(time);
        status = PlayerState.Reloading;
        SceneManager.LoadScene("GameScene");
    }
    /// <summary>
    /// The pending auto-return is stopped so the scene does not reload while the reward flow runs.
    /// It relies on ShowGameOverResults having set autoReturnCoroutine.
    /// </summary>
    public void bonusButtonClick()
    {
        GameConfig.GetInstance().settingKind = GameConfig.SettingKind.Fourth;
        StopCoroutine(autoReturnCoroutine);
        adsBridge.Call("sendToRemoteAds", "button_reward_bonus_click");
        adsBridge.Call("showReward", "ad_reward_bonus_show", "ad_reward_bonus_click");

    }
    public void gameoverController()
    {
        bonusPanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Coins were already added one by one during the round, so this brings the round to three
    /// times its coins: for example, 7 collected gives 14 more, 21 in all.
    /// </summary>
    public void ClaimDoubleCoins()
    {
        AddCoins(coinsCollected * 2);
        bonusPanel.gameObject.SetActive(false);

        StartCoroutine(playOfflineParticle());
        ResetAutoReturnTimer();
    }
    /// <summary>
    /// Each cycle grows the title to 1.2 and turns it red over 0.5 seconds, then returns it to the
    /// given scale and white. The coroutine then starts itself again, so the cycle repeats every
    /// second.
    /// </summary>
    IEnumerator shiningNewRecord(Text title, Vector3 scale)
    {
        yield return null;
        title.transform.DOScale(new Vector3(1.2f, 1.2f, 1f), 0.5f);
        title.color = Color.red;
        yield return new WaitForSeconds(0.5f);
        title.transform.DOScale(scale, 0.5f);
        title.color = Color.white;
        yield return new WaitForSeconds(0.5f);
        yield return StartCoroutine(shiningNewRecord(title, scale));
    }
    /// <summary>
    /// playTime is reset here, and the three body and wheel sequences are killed so they stop when
    /// a round starts.
    /// </summary>
    public void StartNewGame()
    {
        HideMenuBars();
        RefreshScoreText();
        RefreshCoinText();
        StartCoroutine(GenerateBallsStrategy());
        SkinAnimation.Instance.StartStageTweens();
        playTime = 0;
        bodySequence.Kill();
        leftWheelSequence.Kill();
        rightWheelSequence.Kill();
    }
    /// <summary>
    /// Step 0 starts a game behind the menu and shows the finger tutorial, and steps 1 and 2 show
    /// their tutorials. From step 3 on, status becomes Playing and the tutorial is marked complete.
    /// ApplyStatePanels then runs StartNewGame again for that state.
    /// </summary>
    public void AdvanceTutorial()
    {
        if (tutorialStep == 0)
        {
            ShowMenuTutorial();
            StartNewGame();
            StartWheelTweens();
            ShowUpgradeButtons();
            RefreshUpgradeTexts();
            RefreshUi();
            RefreshCoinText();

            TutorialPannel.SetActive(true);
            ShowFingerTutorial();
        }
        else if (tutorialStep == 1)
        {
            ShowUpgradeTutorial();
        }
        else if(tutorialStep == 2)
        {
            ShowTapTutorial();
        }
        else if (tutorialStep >= 3)
        {
            status = PlayerState.Playing;
            Destroy(tapTutorialText.gameObject);
            TutorialPannel.SetActive(false);
            GameProgress.GetInstance().SetTutorialComplete();
            ApplyStatePanels();
        }
    }
    /// <summary>
    /// Both sequences loop forever. The text pulses 1 → 1.1 → 1 over two seconds. The finger moves
    /// 120 units left of its x and back over three seconds at constant speed. That x is read before
    /// the moves are added, so each loop returns to the starting point.
    /// </summary>
    public void ShowFingerTutorial()
    {
        tutorialMask1.SetActive(true);
        tutorialMask2.SetActive(true);
        fingerTutorialText.gameObject.SetActive(true);
        fingerTutorialImage.gameObject.SetActive(true);
        Sequence FingerSeq = DOTween.Sequence();
        FingerSeq.Append(fingerTutorialText.transform.DOScale(1.1f, 1f));
        FingerSeq.Append(fingerTutorialText.transform.DOScale(1f, 1f));
        FingerSeq.SetLoops(-1);
        Sequence LeftRightSequence = DOTween.Sequence();
        var cachedX = fingerTutorialImage.transform.localPosition.x;

        LeftRightSequence.Append(fingerTutorialImage.transform.DOLocalMoveX(cachedX - 120, 1.5f).SetEase(Ease.Linear));
        LeftRightSequence.Append(fingerTutorialImage.transform.DOLocalMoveX(cachedX, 1.5f).SetEase(Ease.Linear));

        LeftRightSequence.SetLoops(-1);
    }
}
