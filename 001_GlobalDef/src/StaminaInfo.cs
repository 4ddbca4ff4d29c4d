/// <summary>
/// Stamina purchase state: price and amount of one purchase, purchases made today and the cap,
/// and the countdown UserData runs while stamina is below maxLimit.
/// </summary>
public class StaminaInfo
{
    public int price = 50;
    public int staminaCountByOnce = 60;
    public int boughtCount;
    public int boughtCountLimit = 10;
    public int maxLimit;
    public float durationTime;
}
