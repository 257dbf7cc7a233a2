using UnityEngine;
/// <summary>
/// The native side calls HandleJavaCall by its name, so keep that name. A setting kind outside the
/// four branches grants nothing.
/// </summary>
public class JavaCallBradge : MonoBehaviour {

    // Android calls this when a rewarded ad has been watched to the end; the reward kind set before the ad
    // says what it pays for.
    public void HandleJavaCall()
    {
        // Throws if no object named "Player" exists.
        PlayerController player = GameObject.Find("Player").GetComponent<PlayerController>();
        GameConfig.SettingKind kind = GameConfig.GetInstance().settingKind;
        if (kind == GameConfig.SettingKind.First)
        {
            player.FinishContinue();
            player.StartBlink();
        }
        else if (kind == GameConfig.SettingKind.Second)
        {
            player.CollectOfflineDouble();
        }
        else if (kind == GameConfig.SettingKind.Third)
        {
            player.ApplyRewardedUpgrade();
        }
        else if (kind == GameConfig.SettingKind.Fourth)
        {
            player.ClaimDoubleCoins();
        }
    }

}
