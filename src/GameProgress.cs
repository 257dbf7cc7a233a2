/*
 * Keeps the game's progress, settings, achievements, shop state and daily-challenge state in
 * Unity's PlayerPrefs, with each value behind a getter and setter over a fixed string key. Most
 * flags are stored as strings and tested only for whether the key exists, so any stored value
 * counts as set. A few toggles instead compare the stored text with "yes" or "on". Many getters
 * write a default into PlayerPrefs the first time they find no key, so reading can also write.
 * Counters read the current value through their getter and write back the sum. The class keeps no
 * data in its own fields, so every instance reads and writes the same saved values.
 */
using UnityEngine;

public class GameProgress
{
    /// <summary>
    /// Public and writable, so other code can replace or clear it; GetInstance only builds a new
    /// object while this is null.
    /// </summary>
    public static GameProgress Instance = null;
    /// <summary>
    /// The constructor is public, so separate objects can exist, but they all share the same
    /// PlayerPrefs data.
    /// </summary>
    public GameProgress(){
    }

    /// <summary>
    /// Creates the shared object on first use and returns the same one on later calls, until
    /// something assigns Instance again.
    /// </summary>
    public static GameProgress GetInstance()
    {
        if (Instance == null)
        {
            Instance = new GameProgress();
        }
        return Instance;
    }


    

    // for first time play
    public bool IsNewUser()
    {

        // Only whether the key exists matters; the "no" text that MarkNotNewUser stores is never
        // read. A user therefore counts as new until MarkNotNewUser has been called once.
        if (PlayerPrefs.HasKey("newUser"))
        {
            return false;
        }
        else
        {
            return true;

        }

    }
    public void MarkNotNewUser()
    {
        // Any value would do here, because IsNewUser checks only that the key exists.
        PlayerPrefs.SetString("newUser", "no");
    }

    // Tutorial complete
    public void SetTutorialComplete()
    {
        PlayerPrefs.SetString("TutorialComplete", "yes");
    }

    public bool IsTutorialComplete()
    {

        // Checks only that the key exists, and this class has no method that removes it, so once
        // SetTutorialComplete runs this stays true.
        if (PlayerPrefs.HasKey("TutorialComplete"))
        {
            return true;
        }
        else
        {
            return false;

        }
    }

    // ACHEIVEMNET PUBLIC FUNCTIONS
    public void Set1000ScoreReached()
    {
        // This achievement and the ones below each store "yes" under their own key; the matching
        // Has method checks only that the key exists.
        PlayerPrefs.SetString("1000score", "yes");
    }

    /// <summary>
    /// Returns true once Set1000ScoreReached has written the key, whatever value is stored under
    /// it.
    /// </summary>
    public bool Has1000Score()
    {

        if (PlayerPrefs.HasKey("1000score"))
        {
            return true;
        }
        else
        {
            return false;

        }
    }

    public void Set25000Score()
    {
        PlayerPrefs.SetString("25000score", "yes");
    }

    public bool Has25000Score()
    {

        if (PlayerPrefs.HasKey("25000score"))
        {
            return true;
        }
        else
        {
            return false;

        }
    }

    public void Set50000Score()
    {
        PlayerPrefs.SetString("50000score", "yes");
    }

    public bool Has50000Score()
    {

        if (PlayerPrefs.HasKey("50000score"))
        {
            return true;
        }
        else
        {
            return false;

        }
    }

    /// <summary>
    /// Sets only a flag; the running game count is kept separately by AddGamesNum, and callers
    /// decide when a threshold is reached.
    /// </summary>
    public void Set5Games()
    {
        PlayerPrefs.SetString("5games", "yes");
    }

    public bool Has5Games()
    {

        if (PlayerPrefs.HasKey("5games"))
        {
            return true;
        }
        else
        {
            return false;

        }
    }

    public void Set25Games()
    {
        PlayerPrefs.SetString("25games", "yes");
    }

    public bool Has25Games()
    {

        if (PlayerPrefs.HasKey("25games"))
        {
            return true;
        }
        else
        {
            return false;

        }
    }

    public void AddCheckedNum(int days)
    {
        // The getter supplies 0 when the key is missing, so the first call starts from zero: with
        // nothing stored, AddCheckedNum(1) saves 1, and with 3 stored it saves 4.
        int newnum = GetCheckedNum();

        // A negative argument lowers the total. The int addition is unchecked, so it wraps around
        // rather than throwing if it passes int.MaxValue.
        newnum = newnum + days;
        PlayerPrefs.SetInt("checkedNum", newnum);
    }
    public int GetCheckedNum()
    {
        if (PlayerPrefs.HasKey("checkedNum"))
        {
            return PlayerPrefs.GetInt("checkedNum");
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Adds to the stored game count in the same read, add, write order as AddCheckedNum; with 24
    /// stored, AddGamesNum(1) saves 25.
    /// </summary>
    public void AddGamesNum(int newGameNum)
    {
        int oldgamesNum = GetGamesNum();

        oldgamesNum = oldgamesNum + newGameNum;
        PlayerPrefs.SetInt("gamesNum", oldgamesNum);
    }
    /// <summary>
    /// Returns 0 when no count has been stored, without writing the key.
    /// </summary>
    public int GetGamesNum()
    {
        if (PlayerPrefs.HasKey("gamesNum"))
        {
            return PlayerPrefs.GetInt("gamesNum");
        }
        else
        {
            return 0;
        }
    }

    public void Set100Games()
    {
        PlayerPrefs.SetString("100games", "yes");
    }

    public bool Has100Games()
    {

        // Presence check only, as with the other achievement flags.
        if (PlayerPrefs.HasKey("100games"))
        {
            return true;
        }
        else
        {
            return false;

        }
    }

    public void Set50Bps()
    {
        PlayerPrefs.SetString("50bps", "yes");
    }

    public bool Has50Bps()
    {

        if (PlayerPrefs.HasKey("50bps"))
        {
            return true;
        }
        else
        {
            return false;

        }
    }

    public void Set300Power()
    {
        PlayerPrefs.SetString("300power", "yes");
    }

    public bool Has300Power()
    {

        if (PlayerPrefs.HasKey("300power"))
        {
            return true;
        }
        else
        {
            return false;

        }
    }

    public void Set500Coins()
    {
        PlayerPrefs.SetString("500coins", "yes");
    }

    public bool Has500Coins()
    {

        if (PlayerPrefs.HasKey("500coins"))
        {
            return true;
        }
        else
        {
            return false;

        }
    }

    /// <summary>
    /// The flag is independent of the blast-ball counter kept by AddBlastBallNum.
    /// </summary>
    public void Set1000BallsBlast()
    {
        PlayerPrefs.SetString("1000ballsblast", "yes");
    }

    public bool Has1000BallsBlast()
    {

        if (PlayerPrefs.HasKey("1000ballsblast"))
        {
            return true;
        }
        else
        {
            return false;

        }
    }

    public void Set10000BallsBlast()
    {
        PlayerPrefs.SetString("10000ballsblast", "yes");
    }

    public bool Has10000BallsBlast()
    {

        if (PlayerPrefs.HasKey("10000ballsblast"))
        {
            return true;
        }
        else
        {
            return false;

        }
    }

    public void Set1Day()
    {
        PlayerPrefs.SetString("1day", "yes");
    }

    public bool Has1Day()
    {

        if (PlayerPrefs.HasKey("1day"))
        {
            return true;
        }
        else
        {
            return false;

        }
    }

    public void Set3Days()
    {
        PlayerPrefs.SetString("3days", "yes");
    }

    public bool Has3Days()
    {

        if (PlayerPrefs.HasKey("3days"))
        {
            return true;
        }
        else
        {
            return false;

        }
    }

    public void Set7Days()
    {
        PlayerPrefs.SetString("7days", "yes");
    }

    public bool Has7Days()
    {

        if (PlayerPrefs.HasKey("7days"))
        {
            return true;
        }
        else
        {
            return false;

        }
    }

    // Blast Ball

    public float GetBlastBallNum()
    {
        // The count is kept as a float. Once the total passes 16,777,216, adding 1 no longer
        // changes the stored value.
        if (PlayerPrefs.HasKey("blastballnum"))
        {
            return PlayerPrefs.GetFloat("blastballnum");
        }
        else
        {
            return 0;

        }
    }
    /// <summary>
    /// Missing data counts as 0, so the first AddBlastBallNum(5) saves 5.
    /// </summary>
    public void AddBlastBallNum(float newblastnum)
    {
        float currentblastnum = GetBlastBallNum();

        currentblastnum = currentblastnum + newblastnum;
        PlayerPrefs.SetFloat("blastballnum", currentblastnum);
    }

    //CheckIn

    public int GetLastCheckin()
    {
        // Returns 0 when no check-in has been saved; this getter does not write that default back.
        if (PlayerPrefs.HasKey("lastCheckin"))
        {
            return PlayerPrefs.GetInt("lastCheckin");
        }
        else
        {
            return 0;

        }
    }

    public void SetLastCheckin(int dayOfYear)
    {
        // Stores whatever int the caller passes; nothing here checks its range.
        PlayerPrefs.SetInt("lastCheckin", dayOfYear);
    }

    public void SetDailyRecord(string newRecord)
    {
        PlayerPrefs.SetString("dailyRecord", newRecord);
    }

    public string GetDailyRecord()
    {
        // The record is stored as text, and the fallback is the text "0" rather than a number.
        if (PlayerPrefs.HasKey("dailyRecord"))
        {
            return PlayerPrefs.GetString("dailyRecord");
        }
        else
        {
            return "0";
        }
    }

    public string GetDailyRecordDay()
    {
        // The fallback is the four-letter text "null", not a null reference, so callers must
        // compare strings to detect a missing day.
        if (PlayerPrefs.HasKey("dailyRecordDay"))
        {
            return PlayerPrefs.GetString("dailyRecordDay");
        }
        else
        {
            return "null";
        }
    }

    public void SetDailyRecordDay(string newRecordDay)
    {
        PlayerPrefs.SetString("dailyRecordDay", newRecordDay);
    }

    //Random Player Skin

    public void SetRandomPlayerSkin(bool israndom)
    {
        // Always writes a value, so after this call the key exists and IsRandomPlayerSkin reads
        // the stored text.
        if (israndom)
        {
            PlayerPrefs.SetString("randomPlayerSkin", "yes");
        }
        else
        {
            PlayerPrefs.SetString("randomPlayerSkin", "no");
        }
    }

    public bool IsRandomPlayerSkin()
    {

        // Both a missing key and a stored "no" give false; only "yes" gives true.
        if (PlayerPrefs.HasKey("randomPlayerSkin"))
        {
            if (PlayerPrefs.GetString("randomPlayerSkin") == "yes")
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }

    }

    /// <summary>
    /// A separate toggle from SetRandomPlayerSkin, stored under its own key with the same "yes" and
    /// "no" convention.
    /// </summary>
    public void SetRandomSkin(bool israndom)
    {
        if (israndom)
        {
            PlayerPrefs.SetString("randomSkin", "yes");
        }
        else
        {
            PlayerPrefs.SetString("randomSkin", "no");
        }
    }

    public bool IsRandomSkin()
    {

        if (PlayerPrefs.HasKey("randomSkin"))
        {
            if (PlayerPrefs.GetString("randomSkin") == "yes")
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }

    }

    // Player skin save
    public int GetPlayerSkin()
    {
        // On the first read this unlocks player skin 0 and selects it. After that the key exists
        // and later reads return the stored choice.
        if (PlayerPrefs.HasKey("PlayerSkin"))
        {
            return PlayerPrefs.GetInt("PlayerSkin");
        }
        else
        {
            UnlockPlayerSkin(0);
            SetPlayerSkin(0);
            return 0;
        }
    }
    // PLayer skin save
    public void SetPlayerSkin(int skinnum)
    {
        // Does not check whether the skin is unlocked; IsPlayerSkinUnlocked is the separate check.
        PlayerPrefs.SetInt("PlayerSkin", skinnum);
    }
    //Player Skins is Locked
    public void AddLockedPlayerSkinNum(int newNum)
    {
        // The getter writes 1 when the key is missing, so the first AddLockedPlayerSkinNum(1)
        // saves 2, not 1.
        int currentlockedNum = GetLockedPlayerSkinNum();
        currentlockedNum = currentlockedNum + newNum;
        PlayerPrefs.SetInt("lockedPlayerSkinNum", currentlockedNum);

    }

    //Player Skins isUnlocked
    public bool IsPlayerSkinUnlocked(int skin)
    {

        // Builds the key from the index, so skin 3 uses "playerskin3". These keys are separate
        // from the "skin" and "newskin" families below.
        string key = "playerskin" + skin.ToString();
        if (PlayerPrefs.HasKey(key))
        {
            return true;
        }
        else
        {
            return false;

        }
    }

    //get player skin number
    public int GetLockedPlayerSkinNum()
    {



        // On first read this stores and returns 1.
        if (PlayerPrefs.HasKey("lockedPlayerSkinNum"))
        {
            return PlayerPrefs.GetInt("lockedPlayerSkinNum");
        }
        else
        {
            PlayerPrefs.SetInt("lockedPlayerSkinNum", 1);
            return 1;

        }
    }

    public void UnlockPlayerSkin(int skin)
    {
        // Writes "yes", but IsPlayerSkinUnlocked checks only that the key exists, so the value
        // itself is never read.
        string key = "playerskin" + skin.ToString();
        PlayerPrefs.SetString(key, "yes");
    }

    // Shop Item PLayer
    public void SetPlayerPrice(float priceSet)
    {
        PlayerPrefs.SetFloat("PlayerPrice", priceSet);
    }

    public float GetPlayerPrice()
    {
        // If nothing is stored, this saves a starting price of 50 and returns it.
        if (PlayerPrefs.HasKey("PlayerPrice"))
        {
            return PlayerPrefs.GetFloat("PlayerPrice");
        }
        else
        {
            
            SetPlayerPrice(50);
            return 50;
        }
    }

    // Skin save
    public int GetSkin()
    {
        // As with GetPlayerSkin, the first read selects and unlocks skin 0, here in the order
        // select and then unlock.
        if (PlayerPrefs.HasKey("Skin"))
        {
            return PlayerPrefs.GetInt("Skin");
        }
        else
        {
            SetSkin(0);
            UnlockSkin(0);
            return 0;
        }
    }

    //Skins is Locked
    public void AddLockedSkinNum(int newNum)
    {
        // Same read, add, write order as AddLockedPlayerSkinNum, starting from the seeded 1.
        int currentlockedNum = GetLockedSkinNum();
        currentlockedNum = currentlockedNum + newNum;
        PlayerPrefs.SetInt("lockedSkinNum", currentlockedNum);

    }
    //get locked skin number
    public int GetLockedSkinNum()
    {

        if (PlayerPrefs.HasKey("lockedSkinNum"))
        {
            return PlayerPrefs.GetInt("lockedSkinNum");
        }
        else
        {
            PlayerPrefs.SetInt("lockedSkinNum", 1);
            return 1;

        }
    }
    public void SetSkin(int NewSkin)
    {
        PlayerPrefs.SetInt("Skin", NewSkin);
    }

    public void UnlockSkin(int skin)
    {
        // Uses the "skin" prefix, so skin 2 becomes "skin2". This key is separate from the "Skin"
        // key that holds the current selection.
        string key = "skin" + skin.ToString();
        PlayerPrefs.SetString(key, "yes");
    }

    //Skins isUnlocked
    public bool IsSkinUnlocked(int skin)
    {

        string key = "skin" + skin.ToString();
        // Presence check only; this class never removes these keys, so an unlocked skin stays
        // unlocked.
        if (PlayerPrefs.HasKey(key))
        {
            return true;
        }
        else
        {
            return false;

        }
    }

    //NO ADS

    public void SetNoAds(string value)
    {
        // Stores whatever text is passed. HasNoAds looks only at whether the key exists, so any
        // value passed here turns it on.
        PlayerPrefs.SetString("noads", value);
    }

    public bool HasNoAds()
    {

        if (PlayerPrefs.HasKey("noads"))
        {
            return true;
        }
        else
        {
            return false;

        }
    }


    // Time stamp
    public string GetTimeStamp()
    {
        // Returns the text "null" when nothing has been stored; otherwise returns the text that
        // was saved by SetTimeStamp.
        if (PlayerPrefs.HasKey("timeStamp"))
        {
            return PlayerPrefs.GetString("timeStamp");
        }
        else
        {
            return "null";

        }
    }

    public string GetUnixTimeNow()
    {

        // Counts seconds since the Unix epoch at midnight UTC. Convert.ToInt64 rounds to the
        // nearest whole number, with halves going to the even one, so 10.5 becomes 10 and 11.5
        // becomes 12.
        double unixTime = (System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds;
        // Returns the seconds as decimal text, so it can be passed straight to SetTimeStamp.
        return (System.Convert.ToInt64(unixTime)).ToString();
    }

    public void SetTimeStamp(string newTime)
    {
        PlayerPrefs.SetString("timeStamp", newTime);
    }

    // Vibrate System
    public void SetVibrate(bool isOn)
    {
        if (isOn)
        {
            PlayerPrefs.SetString("vibrate", "on");
        }
        else
        {
            PlayerPrefs.SetString("vibrate", "off");
        }
    }
    public bool IsVibrateOn()
    {

        // Unlike the yes/no toggles, an unset vibrate setting counts as on; only a stored "off" or
        // any text other than "on" turns it off.
        if (PlayerPrefs.HasKey("vibrate"))
        {
            if (PlayerPrefs.GetString("vibrate") == "on")
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return true;
        }
    }

    // Audio System
    public void SetAudio(bool isOn)
    {
        if (isOn)
        {
            PlayerPrefs.SetString("audio", "on");
        }
        else
        {
            PlayerPrefs.SetString("audio", "off");
        }
    }
    public bool IsAudioOn()
    {

        // Same rule as IsVibrateOn: sound is on by default until SetAudio(false) stores "off".
        if (PlayerPrefs.HasKey("audio"))
        {
            if (PlayerPrefs.GetString("audio") == "on")
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return true;
        }
    }

    // Fire Speed Public Functions
    public float GetFireSpeed()
    {
        // On first read this saves and returns a speed of 1.
        if (PlayerPrefs.HasKey("fireSpeed"))
        {
            return PlayerPrefs.GetFloat("fireSpeed");
        }
        else
        {

            SetFireSpeed(1f);
            return 1;
        }
    }

    public void SetFireSpeed(float newSpeed)
    {
        PlayerPrefs.SetFloat("fireSpeed", newSpeed);
    }

    //Fire power Public Functions
    public float GetFirePower()
    {
        // On first read this saves and returns a power of 10.
        if (PlayerPrefs.HasKey("firePower"))
        {
            return PlayerPrefs.GetFloat("firePower");
        }
        else
        {

            SetFirePower(10f);
            return 10f;
        }
    }

    public void SetFirePower(float newPower)
    {
        PlayerPrefs.SetFloat("firePower", newPower);
    }

    // Coins rate

    public void SetCoinsRate(float rate)
    {
        PlayerPrefs.SetFloat("coinsRate", rate);
    }

    public float GetCoinsRate()
    {
        // On first read this saves and returns a rate of 10.
        if (PlayerPrefs.HasKey("coinsRate"))
        {
            return PlayerPrefs.GetFloat("coinsRate");
        }
        else
        {

            SetCoinsRate(10);
            return 10;
        }
    }

    // Offline Earning rate

    public void SetOfflineEarning(float rate)
    {
        // The key is spelled "offlineEaring", and the getter uses the same spelling; changing it
        // in one place only would lose saved values.
        PlayerPrefs.SetFloat("offlineEaring", rate);
    }

    public float GetOfflineEarning()
    {
        // On first read this saves and returns 10, under the same key as the setter.
        if (PlayerPrefs.HasKey("offlineEaring"))
        {
            return PlayerPrefs.GetFloat("offlineEaring");
        }
        else
        {

            SetOfflineEarning(10);
            return 10;
        }
    }

    // Shake Public Functons
    public bool IsShake()
    {

        // Defaults to false when unset; the setter is SetShake, further down.
        if (PlayerPrefs.HasKey("isShake"))
        {

            if (PlayerPrefs.GetString("isShake") == "yes")
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }

    public void SetFireSpeedPrice(float price)
    {
        PlayerPrefs.SetFloat("FireSpeedPrice", price);
    }

    public float GetFireSpeedPrice()
    {
        // Each of the four upgrade prices starts at 1 on first read, and that starting value is
        // saved at the same time.
        if (PlayerPrefs.HasKey("FireSpeedPrice"))
        {
            return PlayerPrefs.GetFloat("FireSpeedPrice");
        }
        else
        {

            SetFireSpeedPrice(1f);
            return 1;
        }
    }

    public void SetFirePowerPrice(float price)
    {
        PlayerPrefs.SetFloat("FirePowerPrice", price);
    }

    public float GetFirePowerPrice()
    {
        if (PlayerPrefs.HasKey("FirePowerPrice"))
        {
            return PlayerPrefs.GetFloat("FirePowerPrice");
        }
        else
        {

            SetFirePowerPrice(1f);
            return 1;
        }
    }

    public void SetCoinsRatePrice(float price)
    {
        PlayerPrefs.SetFloat("CoinsRatePrice", price);
    }

    public float GetCoinsRatePrice()
    {
        if (PlayerPrefs.HasKey("CoinsRatePrice"))
        {
            return PlayerPrefs.GetFloat("CoinsRatePrice");
        }
        else
        {

            SetCoinsRatePrice(1f);
            return 1;
        }
    }

    public void SetOfflineEarningPrice(float price)
    {
        // Same "Earing" spelling as the offline-earning rate key; the matching getter depends on
        // it.
        PlayerPrefs.SetFloat("OfflineEaringPrice", price);
    }

    public float GetOfflineEarningPrice()
    {
        if (PlayerPrefs.HasKey("OfflineEaringPrice"))
        {
            return PlayerPrefs.GetFloat("OfflineEaringPrice");
        }
        else
        {

            SetOfflineEarningPrice(1);
            return 1;
        }
    }


    public void SetShake(bool shake)
    {

        if (shake)
        {
            PlayerPrefs.SetString("isShake", "yes");
        }
        else
        {
            PlayerPrefs.SetString("isShake", "no");
        }
    }

    // Best score Public Functions
    public void SetBestScore(float newScore)
    {
        PlayerPrefs.SetFloat("bestScore", newScore);
    }
    public float GetBestScore()
    {
        // There is no HasKey check; PlayerPrefs.GetFloat returns 0 for a missing key, so a
        // first-time player's best score reads as 0.
        return PlayerPrefs.GetFloat("bestScore");
    }

    //Coins Public Functions
    public void SetCurrentCoins(float coins)
    {
        PlayerPrefs.SetFloat("currentCoins", coins);
    }
    public float GetCurrentCoins()
    {
        // Also falls back to PlayerPrefs' default of 0 when no coins have been saved.
        return PlayerPrefs.GetFloat("currentCoins");
    }

    //New Skin Public Functions
    public bool hasNewSkin()
    {
        if (PlayerPrefs.HasKey("hasNewSkin"))
        {

            // Only a stored "yes" counts; SetHasNewSkin(false) stores "no", which turns the flag
            // off again.
            if (PlayerPrefs.GetString("hasNewSkin") == "yes")
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }

    public void SetHasNewSkin(bool hasNew)
    {
        if (hasNew)
        {
            PlayerPrefs.SetString("hasNewSkin", "yes");
        }
        else
        {
            PlayerPrefs.SetString("hasNewSkin", "no");
        }
    }

    public void UnlockNewSkin(int skin)
    {
        // Uses the "newskin" prefix, which is separate from both other skin key families.
        string key = "newskin" + skin.ToString();
        PlayerPrefs.SetString(key, "yes");
    }

    public bool IsNewSkinUnlocked(int newskin)
    {

        string key = "newskin" + newskin.ToString();
        if (PlayerPrefs.HasKey(key))
        {
            // Compares the stored value rather than only checking the key, so LockNewSkin can lock
            // a skin again by writing "no", which IsSkinUnlocked could not detect.
            if (PlayerPrefs.GetString(key) == "yes")
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }

    public void LockNewSkin(int skin)
    {
        string key = "newskin" + skin.ToString();
        PlayerPrefs.SetString(key, "no");
    }

    //Daily Challange Functions

    public float GetCurrentLevel()
    {
        // Starts at 0 when unset, and the value is stored as a float even though it only changes
        // in steps of 1.
        if (PlayerPrefs.HasKey("currentLevel"))
        {
            return PlayerPrefs.GetFloat("currentLevel");
        }
        else
        {
            return 0;
        }
    }

    public void IncrementCurrentLevel()
    {
        // Reads through the getter, so the first call saves 1.
        float currentValue = GetCurrentLevel();
        currentValue = currentValue + 1;
        PlayerPrefs.SetFloat("currentLevel", currentValue);
    }

    public int GetLevelReward()
    {
        float currentValue = GetCurrentLevel();
        // Reward grows linearly with the level. At level 0 it is 1 × 1.4729 + 19.245 = 20.7179,
        // and at level 9 it is 10 × 1.4729 + 19.245 = 33.974.
        double num = ((currentValue + 1f) * 1.4729) + 19.245;

        // Rounds up to a whole reward, so the two examples above give 21 and 34.
        return (int)Mathf.Ceil((float)num);
    }


}
