/// <summary>
/// Stamina purchase state: price and amount of one purchase, purchases made today and the cap,
/// and the countdown UserData runs while stamina is below maxLimit.
/// </summary>
public class StaminaInfo
{
    public int price = 50;
    public int staminaCountByOnce = 60;
    // Purchases made today: kept in the player's save and cleared by the daily reset.
    public int boughtCount
    {
        get { return PlayerPrefsX.GetInt(UserDataDef.UserProName[(int)GlobalDef.UserPro.PRO_STAMINA_BOUGHT_COUNT]); }
        set { PlayerPrefsX.SetInt(UserDataDef.UserProName[(int)GlobalDef.UserPro.PRO_STAMINA_BOUGHT_COUNT], value); }
    }
    public int boughtCountLimit = 10;
    public int maxLimit;
    public float durationTime;
}
