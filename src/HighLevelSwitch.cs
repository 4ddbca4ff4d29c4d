/*
 * Settings switch for background music, game sound or screen quality, chosen by switchType. Start
 * sets the title text and shows the on or off sprite from the stored UserData value. OnHighLevel
 * and OffHighLevel swap the sprites and call OnSwitch. OnSwitch writes the value back to UserData,
 * applies volume or scene quality, and stores it with PlayerPrefsX under a key from
 * UserDataDef.UserProName.
 */
using UnityEngine;

public class HighLevelSwitch : MonoBehaviour
{
    public GameObject offSprite;
    public GameObject onSprite;
    public UILabel label;
    public GlobalDef.SwitchType switchType;

    void Start()
    {
        if (label)
        {
            // Any other switch type keeps this default, so its on sprite shows.
            bool switchOn = true;
            if (switchType == GlobalDef.SwitchType.BACKGROUND_SOUND)
            {
                label.text = TextDataManager.GetText("UI_TEXT_SETTING_BG_MUSIC");
                switchOn = UserData.instance.backgroundSoundSwitch;

            }
            else if (switchType == GlobalDef.SwitchType.SOUND)
            {
                label.text = TextDataManager.GetText("UI_TEXT_SETTING_GAME_SOUND");
                switchOn = UserData.instance.soundSwitch;
            }
            else if (switchType == GlobalDef.SwitchType.SCREEN_QUALITY)
            {
                label.text = TextDataManager.GetText("UI_TEXT_SETTING_HD");
                switchOn = UserData.instance.screenQualitylSwitch;
                // UI调整 界面画面清晰度开关屏蔽
                SafeGameObject.SetActiveSafe(gameObject, false);
            }

            if (onSprite)
            {
                SafeGameObject.SetActiveSafe(onSprite, switchOn);
            }
            if (offSprite)
            {
                SafeGameObject.SetActiveSafe(offSprite, !switchOn);
            }
        }
    }

    public void OnHighLevel()
    {
        Debug.Log("OnHighLevel");
        if (onSprite)
        {
            SafeGameObject.SetActiveSafe(onSprite, true);
        }
        if (offSprite)
        {
            SafeGameObject.SetActiveSafe(offSprite, false);
        }
        OnSwitch(true);
    }

    public void OffHighLevel()
    {
        Debug.Log("OffHighLevel");
        if (offSprite)
        {
            SafeGameObject.SetActiveSafe(offSprite, true);
        }
        if (onSprite)
        {
            SafeGameObject.SetActiveSafe(onSprite, false);
        }
        OnSwitch(false);
    }


    void OnSwitch(bool onSwitch)
    {
        // Index 84 is the default key, used for SOUND and any unlisted type. Background music uses
        // 85 and screen quality uses 86.
        string proName = UserDataDef.UserProName[84];

        if (switchType == GlobalDef.SwitchType.BACKGROUND_SOUND)
        {
            proName = UserDataDef.UserProName[85];

            UserData.instance.backgroundSoundSwitch = onSwitch;
            // The volume is all or nothing: 1 when on, 0 when off.
            int volumn = (onSwitch) ? 1 : 0;
            UserData.instance.setBackGroundMusicVolume(volumn);
        }
        else if (switchType == GlobalDef.SwitchType.SOUND)
        {
            UserData.instance.soundSwitch = onSwitch;
            int volumn = (onSwitch) ? 1 : 0;
            UserData.instance.setMusicVolume(volumn);
        }
        else if (switchType == GlobalDef.SwitchType.SCREEN_QUALITY)
        {
            proName = UserDataDef.UserProName[86];

            UserData.instance.screenQualitylSwitch = onSwitch;

            // Scene quality is only applied when a LevelSetting instance exists, but the
            // preference is saved regardless.
            if (LevelSetting.instance)
            {
                LevelSetting.instance.changedSceneQuality(onSwitch);
            }
        }

        PlayerPrefsX.SetBool(proName, onSwitch);
    }
}
