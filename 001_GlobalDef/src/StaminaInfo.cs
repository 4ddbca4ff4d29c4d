/// <summary>
/// Stamina purchase state: price and amount of one purchase, purchases made today and the cap,
/// and the countdown UserData runs while stamina is below maxLimit.
/// </summary>
public class StaminaInfo
{
    public int price;
    public int staminaCountByOnce;
    public int boughtCount;
    public int boughtCountLimit;
    public int maxLimit;
    public float durationTime;
}
