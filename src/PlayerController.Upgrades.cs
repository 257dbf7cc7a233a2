/*
 * Runs the settings drop-down, the audio and vibration toggles, the four stat upgrades, the
 * continue offer with its blink, number formatting and the looping idle tweens. Persisted values
 * are read from and written to the GameProgress singleton, and session flags to GameConfig. Each
 * handler changes that state first and then calls RefreshUi or RefreshUpgradeTexts, which read
 * everything back into the labels, sprites and sliders. An upgrade taken through a rewarded ad is
 * split over two calls: the click stores pendingUpgrade before the ad is requested, and
 * ApplyRewardedUpgrade reads it afterwards.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public partial class PlayerController : MonoBehaviour {
	public void settingClick() {
		// settingsOpen decides the direction of the toggle. Opening drops the audio button 1.2
		// button heights below the settings button, the vibrate button 2.4 heights below it, and
		// the background 1.2 heights while stretching it to three times its height. The offset is
		// multiplied by Screen.height / 960, so on a 1920-pixel-tall screen it doubles.
		if (!GameConfig.GetInstance().settingsOpen) {
			GameConfig.GetInstance().settingsOpen = true;
			audioButton.transform.DOMoveY(settingButton.transform.position.y - settingButton.GetComponent<RectTransform>().rect.height * 1.2f * Screen.height / 960.0F, 0.2f).SetEase(Ease.OutBack);
			vibrateButton.transform.DOMoveY(settingButton.transform.position.y - settingButton.GetComponent<RectTransform>().rect.height * 2.4f * Screen.height / 960.0F, 0.2f).SetEase(Ease.OutBack);
			settingBGButton.transform.DOMoveY(settingButton.transform.position.y - settingButton.GetComponent<RectTransform>().rect.height * 1.2f * Screen.height / 960.0F, 0.2f).SetEase(Ease.OutBack);
			settingBGButton.transform.DOScaleY(3.0f, 0.2f).SetEase(Ease.OutBack);
		} else {
			// Closing tweens all three back to the settings button's y and the background's scale
			// back to the settings button's own y scale, with InBack mirroring the OutBack used on
			// open.
			GameConfig.GetInstance().settingsOpen = false;
			audioButton.transform.DOMoveY(settingButton.transform.position.y, 0.2f).SetEase(Ease.InBack);
			vibrateButton.transform.DOMoveY(settingButton.transform.position.y, 0.2f).SetEase(Ease.InBack);
			settingBGButton.transform.DOMoveY(settingButton.transform.position.y, 0.2f).SetEase(Ease.InBack);
			settingBGButton.transform.DOScaleY(settingButton.transform.localScale.y, 0.2f).SetEase(Ease.InBack);
		}
	}

	public void audioSetting() {
		// The audio manager and the stored flag are switched together, so the stored flag matches
		// what is playing. RefreshUi then swaps the button sprite to match.
		if (GameProgress.GetInstance().IsAudioOn()) {
			AudioManager.Instance.TurnOffAudio();
			GameProgress.GetInstance().SetAudio(false);
		} else {
			AudioManager.Instance.TurnOnAudio();
			GameProgress.GetInstance().SetAudio(true);
		}

		this.RefreshUi();
	}

	public void vibrateSetting() {
		// Unlike audio, only the stored flag changes here.
		if (GameProgress.GetInstance().IsVibrateOn()) {
			GameProgress.GetInstance().SetVibrate(false);
		} else {
			GameProgress.GetInstance().SetVibrate(true);
		}

		this.RefreshUi();
	}

	public void RefreshUi() {
		if (GameProgress.GetInstance().IsAudioOn()) {
			audioButton.GetComponent<Image>().sprite = audioOn;
		} else {
			audioButton.GetComponent<Image>().sprite = audioOff;
		}

		if (GameProgress.GetInstance().IsVibrateOn()) {
			vibrateButton.GetComponent<Image>().sprite = vibrateOn;
		} else {
			vibrateButton.GetComponent<Image>().sprite = vibrateOff;
		}

		// Both sliders show how many skins are still locked, read straight from progress.
		SkinProgressSlider.value = GameProgress.GetInstance().GetLockedSkinNum();
		PlayerSkinProgressSlider.value = GameProgress.GetInstance().GetLockedPlayerSkinNum();
		float coins = GameProgress.GetInstance().GetCurrentCoins();
		float playerPrice = GameProgress.GetInstance().GetPlayerPrice();
		// The player-skin hint is shown only when the coins cover the current player price.
		if (coins >= playerPrice) {
			playerSkinInfo.gameObject.SetActive(true);
		} else {
			playerSkinInfo.gameObject.SetActive(false);
		}

		// The skin hint starts hidden and is shown if any of skins 0 to 14 is both unlocked and
		// still flagged as new. The loop stops at the first match.
		skinInfo.gameObject.SetActive(false);
		for (int i = 0; i < 15; i++) {
			if (GameProgress.GetInstance().IsSkinUnlocked(i) && GameProgress.GetInstance().IsNewSkinUnlocked(i)) {
				skinInfo.gameObject.SetActive(true);

				break;
			}
		}

		this.RefreshExtraUi();
	}

	public void upgradeFireSpeed() {
		// With useRewardUpgrade set, no coins are checked or spent. The upgrade kind is stored in
		// pendingUpgrade and settingKind Third is set before the ad is requested, so
		// ApplyRewardedUpgrade can later raise the right stat.
		if (GameConfig.GetInstance().useRewardUpgrade) {
			this.rewardUpgradeCalledBack("false");
			this.pendingUpgrade = "speed";
			GameConfig.GetInstance().settingKind = GameConfig.SettingKind.Third;
			adsBridge.Call("sendToRemoteAds", new object[] {"button_reward_upgrade_click"});
			adsBridge.Call("showReward", new object[] {"ad_reward_upgrade_show", "ad_reward_upgrade_click"});
		} else {
			float coins = GameProgress.GetInstance().GetCurrentCoins();
			float price = GameProgress.GetInstance().GetFireSpeedPrice();
			// When coins fall short nothing is bought, but the texts and UI are still refreshed
			// below.
			if (coins >= price) {
				AudioManager.Instance.PlayUpgradeSound();
				float level = GameProgress.GetInstance().GetFireSpeed();
				level += 1f;
				GameProgress.GetInstance().SetFireSpeed(level);
				coins -= price;
				GameProgress.GetInstance().SetCurrentCoins(coins);
				// The next price is worked out from the new level, as ceil(6.191 * e^(0.0873 *
				// level)). For example, level 5 gives 6.191 * 1.547 ≈ 9.58, so the stored price is
				// 10.
				double nextPrice = 6.191 * Math.Exp(0.0873 * level);
				GameProgress.GetInstance().SetFireSpeedPrice((float)Math.Ceiling(nextPrice));
			}

			this.RefreshUpgradeTexts();
			this.RefreshCoinText();
			this.CheckAchievements();
			this.RefreshUi();
		}
	}

	public void upgradeFirePower() {
		if (GameConfig.GetInstance().useRewardUpgrade) {
			this.rewardUpgradeCalledBack("false");
			this.pendingUpgrade = "power";
			GameConfig.GetInstance().settingKind = GameConfig.SettingKind.Third;
			adsBridge.Call("sendToRemoteAds", new object[] {"button_reward_upgrade_click"});
			adsBridge.Call("showReward", new object[] {"ad_reward_upgrade_show", "ad_reward_upgrade_click"});
		} else {
			float coins = GameProgress.GetInstance().GetCurrentCoins();
			float price = GameProgress.GetInstance().GetFirePowerPrice();
			if (coins >= price) {
				AudioManager.Instance.PlayUpgradeSound();
				float level = GameProgress.GetInstance().GetFirePower();
				// Fire power rises by 10 per purchase, so the level is divided by 10 in the price
				// formula. That keeps the price curve the same per purchase as fire speed: a level
				// of 50 also costs 10.
				level += 10f;
				GameProgress.GetInstance().SetFirePower(level);
				coins -= price;
				GameProgress.GetInstance().SetCurrentCoins(coins);
				double nextPrice = 6.191 * Math.Exp(0.0873 * level / 10.0);
				GameProgress.GetInstance().SetFirePowerPrice((float)Math.Ceiling(nextPrice));
			}

			this.RefreshUpgradeTexts();
			this.RefreshCoinText();
			this.CheckAchievements();
			this.RefreshUi();
		}
	}

	public void upgradeCoinsRate() {
		if (GameConfig.GetInstance().useRewardUpgrade) {
			this.rewardUpgradeCalledBack("false");
			this.pendingUpgrade = "coin";
			GameConfig.GetInstance().settingKind = GameConfig.SettingKind.Third;
			adsBridge.Call("sendToRemoteAds", new object[] {"button_reward_upgrade_click"});
			adsBridge.Call("showReward", new object[] {"ad_reward_upgrade_show", "ad_reward_upgrade_click"});
		} else {
			float coins = GameProgress.GetInstance().GetCurrentCoins();
			float price = GameProgress.GetInstance().GetCoinsRatePrice();
			if (coins >= price) {
				AudioManager.Instance.PlayUpgradeSound();
				float level = GameProgress.GetInstance().GetCoinsRate();
				// Coins rate follows the same +10 step and price curve as fire power.
				level += 10f;
				GameProgress.GetInstance().SetCoinsRate(level);
				coins -= price;
				GameProgress.GetInstance().SetCurrentCoins(coins);
				double nextPrice = 6.191 * Math.Exp(0.0873 * level / 10.0);
				GameProgress.GetInstance().SetCoinsRatePrice((float)Math.Ceiling(nextPrice));
			}

			this.RefreshUpgradeTexts();
			this.RefreshCoinText();
			this.CheckAchievements();
			this.RefreshUi();
		}
	}

	public void upgradeOfflineEaring() {
		if (GameConfig.GetInstance().useRewardUpgrade) {
			this.rewardUpgradeCalledBack("false");
			this.pendingUpgrade = "offline";
			GameConfig.GetInstance().settingKind = GameConfig.SettingKind.Third;
			adsBridge.Call("sendToRemoteAds", new object[] {"button_reward_upgrade_click"});
			adsBridge.Call("showReward", new object[] {"ad_reward_upgrade_show", "ad_reward_upgrade_click"});
		} else {
			float coins = GameProgress.GetInstance().GetCurrentCoins();
			float price = GameProgress.GetInstance().GetOfflineEarningPrice();
			if (coins >= price) {
				AudioManager.Instance.PlayUpgradeSound();
				float level = GameProgress.GetInstance().GetOfflineEarning();
				// Offline earning follows the same +10 step and price curve as fire power.
				level += 10f;
				GameProgress.GetInstance().SetOfflineEarning(level);
				coins -= price;
				GameProgress.GetInstance().SetCurrentCoins(coins);
				double nextPrice = 6.191 * Math.Exp(0.0873 * level / 10.0);
				GameProgress.GetInstance().SetOfflineEarningPrice((float)Math.Ceiling(nextPrice));
			}

			this.RefreshUpgradeTexts();
			this.RefreshCoinText();
			this.CheckAchievements();
			this.RefreshUi();
		}
	}

	public void ApplyRewardedUpgrade() {
		// Raises the stat named in pendingUpgrade by the same step and reprices it with the same
		// formula as the coin purchase, but takes no coins, so the coin text is not refreshed
		// here. Any other value of pendingUpgrade changes no stat, though the UI still refreshes.
		if (this.pendingUpgrade == "speed") {
			float level = GameProgress.GetInstance().GetFireSpeed();
			++level;
			GameProgress.GetInstance().SetFireSpeed(level);
			double price = 6.191 * Math.Exp(0.0873 * level);
			GameProgress.GetInstance().SetFireSpeedPrice((float)Math.Ceiling(price));
		} else if (this.pendingUpgrade == "power") {
			float level = GameProgress.GetInstance().GetFirePower();
			level += 10f;
			GameProgress.GetInstance().SetFirePower(level);
			double price = 6.191 * Math.Exp(0.0873 * level / 10.0);
			GameProgress.GetInstance().SetFirePowerPrice((float)Math.Ceiling(price));
		} else if (this.pendingUpgrade == "coin") {
			float level = GameProgress.GetInstance().GetCoinsRate();
			level += 10f;
			GameProgress.GetInstance().SetCoinsRate(level);
			double price = 6.191 * Math.Exp(0.0873 * level / 10.0);
			GameProgress.GetInstance().SetCoinsRatePrice((float)Math.Ceiling(price));
		} else if (this.pendingUpgrade == "offline") {
			float level = GameProgress.GetInstance().GetOfflineEarning();
			level += 10f;
			GameProgress.GetInstance().SetOfflineEarning(level);
			double price = 6.191 * Math.Exp(0.0873 * level / 10.0);
			GameProgress.GetInstance().SetOfflineEarningPrice((float)Math.Ceiling(price));
		}

		this.RefreshUpgradeTexts();
		this.CheckAchievements();
		this.RefreshUi();
	}

	public void FinishContinue() {
		// Stopping blinkCoroutine and hiding the button, together with setting continueUsed, ends
		// the continue offer.
		StopCoroutine(this.blinkCoroutine);
		continuButton.gameObject.SetActive(false);
		GameConfig.GetInstance().continueUsed = true;
	}

	public void continueButtonClick() {
		// The state is set to Continue before the ad is shown, and settingKind First marks the
		// reward as a continue.
		status = PlayerController.PlayerState.Continue;
		GameConfig.GetInstance().settingKind = GameConfig.SettingKind.First;
		adsBridge.Call("sendToRemoteAds", new object[] {"button_reward_continue_click"});
		adsBridge.Call("showReward", new object[] {"ad_reward_continue_show", "ad_reward_continue_click"});
	}

	public void StartBlink() {
		// Only arms the blink. The flashing itself is driven by UpdateBlink, which relies on
		// blinkTimer and blinkStep starting at 0.
		ApplyStatePanels();
		isBlinking = true;
	}

	public void UpdateBlink() {
		if (isBlinking) {
			// Step n fires once blinkTimer reaches 0.2 * n, so there are 15 steps within the 3 s
			// window.
			if ((blinkTimer >= 0.2 * blinkStep) && (blinkTimer < 3)) {
				// Even steps hide the body and both wheels, and odd steps show them. Step 0 fires
				// at once, step 1 at 0.2 s, and so on. At most one step fires per call, so a frame
				// longer than 0.2 s delays the later steps.
				if (blinkStep % 2 == 0) {
					playerBody.GetComponent<SpriteRenderer>().color = Color.clear;
					leftWheel.GetComponent<SpriteRenderer>().color = Color.clear;
					rightWheel.GetComponent<SpriteRenderer>().color = Color.clear;
				} else if (blinkStep % 2 != 0) {
					playerBody.GetComponent<SpriteRenderer>().color = Color.white;
					leftWheel.GetComponent<SpriteRenderer>().color = Color.white;
					rightWheel.GetComponent<SpriteRenderer>().color = Color.white;
				}

				++blinkStep;
			}

			// The timer is advanced by Time.deltaTime, so the 3-second timing holds only when this
			// runs once per frame.
			blinkTimer += Time.deltaTime;
			// Step 14 leaves the sprites hidden, so they are forced back to white here. Status
			// returns to Playing, and the timer and step are reset so that a later blink starts
			// again from zero.
			if (blinkTimer >= 3) {
				playerBody.GetComponent<SpriteRenderer>().color = Color.white;
				leftWheel.GetComponent<SpriteRenderer>().color = Color.white;
				rightWheel.GetComponent<SpriteRenderer>().color = Color.white;
				isBlinking = false;
				status = PlayerController.PlayerState.Playing;
				blinkTimer = 0;
				blinkStep = 0;
			}
		}
	}

	public void SetFormattedValue(Text text, float value) {
		int magnitude = 0;

		// The value is divided by 1000 until its two-decimal rounding is below 1000. Testing the
		// rounded value stops 999.999 from showing as "1000.00". For example, 1234567 becomes
		// 1.234567 with magnitude 2 and is shown as "1.23M".
		while (float.Parse(value.ToString("f2")) >= 1000) {
			value /= 1000;
			++magnitude;
		}

		// Values under 1000 are shown with the default float format, not with two decimals.
		// Magnitude 5 or more, from 10^15 up, shows as "INF".
		if (magnitude == 0) {
			text.text = value.ToString();
		} else if (magnitude == 1) {
			text.text = value.ToString("f2") + "K";
		} else if (magnitude == 2) {
			text.text = value.ToString("f2") + "M";
		} else if (magnitude == 3) {
			text.text = value.ToString("f2") + "KM";
		} else if (magnitude == 4) {
			text.text = value.ToString("f2") + "MM";
		} else if (magnitude >= 5) {
			text.text = "INF";
		}
	}

	public void RefreshUpgradeTexts() {
		fireSpeedValue.text = GameProgress.GetInstance().GetFireSpeed().ToString() + " " + StringTable.GetInstance.GetText("FireSpeedUnit");
		firePowerValue.text = GameProgress.GetInstance().GetFirePower().ToString() + "%";
		coinsRateValue.text = GameProgress.GetInstance().GetCoinsRate().ToString() + "%";
		offlineEaringValue.text = GameProgress.GetInstance().GetOfflineEarning().ToString() + "%";
		// All four best-score labels show the same stored best score.
		bestScoreOrange.text = GameProgress.GetInstance().GetBestScore().ToString();
		besScorePurple.text = GameProgress.GetInstance().GetBestScore().ToString();
		bestScoreBlue.text = GameProgress.GetInstance().GetBestScore().ToString();
		bestScoreYellow.text = GameProgress.GetInstance().GetBestScore().ToString();
		rewardUpgradeCalledBack("false");
		this.adsBridge.Call<bool>("isRewardReady", new object[] {"upgrade"});
	}

	public void StartFingerTween() {
		// The null check builds the finger sequence only once, so repeated calls do not stack
		// tweens. It moves the finger 256 local units left over 1.5 s, then back, looping forever
		// because of -1.
		if (fingerTween == null) {
			fingerTween = DOTween.Sequence();
			float startX = finger.transform.localPosition.x;
			fingerTween.Append(finger.transform.DOLocalMoveX(startX - 256, 1.5f).SetEase(Ease.Linear));
			fingerTween.Append(finger.transform.DOLocalMoveX(startX, 1.5f).SetEase(Ease.Linear));
			fingerTween.SetLoops(-1);
		}
	}

	public void StartWheelTweens() {
		// Only bodySequence is checked, since all three sequences are created together in this
		// block.
		if (bodySequence == null) {
			bodySequence = DOTween.Sequence();
			leftWheelSequence = DOTween.Sequence();
			rightWheelSequence = DOTween.Sequence();
			float startX = transform.localPosition.x;
			// SetEase is chained on the Sequence that Append returns, so it sets the sequence's
			// ease rather than the inner move's.
			bodySequence.Append(transform.DOLocalMoveX(startX - 0.5f, 1.5f)).SetEase(Ease.Linear);
			bodySequence.Append(transform.DOLocalMoveX(startX, 1.5f)).SetEase(Ease.Linear);
			// Each wheel turns +120 then -120 degrees about its local z axis, ending each loop
			// where it began, so it rocks back and forth in step with the 1.5 s body moves.
			leftWheelSequence.Append(leftWheel.transform.DORotate(new Vector3(0, 0, 120), 1.5f, RotateMode.LocalAxisAdd));
			leftWheelSequence.Append(leftWheel.transform.DORotate(new Vector3(0, 0, -120), 1.5f, RotateMode.LocalAxisAdd));
			rightWheelSequence.Append(rightWheel.transform.DORotate(new Vector3(0, 0, 120), 1.5f, RotateMode.LocalAxisAdd));
			rightWheelSequence.Append(rightWheel.transform.DORotate(new Vector3(0, 0, -120), 1.5f, RotateMode.LocalAxisAdd));
			leftWheelSequence.SetLoops(-1);
			rightWheelSequence.SetLoops(-1);
			bodySequence.SetLoops(-1);
		}
	}
}
