/// <summary>
/// Running totals that activities count: money charged and spent, and lottery draws by kind.
/// </summary>
public class ActivityData
{
    /// <summary>
    /// Single shared instance. Totals live only in memory here and start at zero on each run.
    /// </summary>
    private static ActivityData instance = new ActivityData();

    private int chargeMoney;
    private int consumeMoney;
    private int lotteryNumber;
    private int specialLotteryNumber;
    private int equipmentSetLotteryNumber;

    public static ActivityData getInstance()
    {
        return instance;
    }

    /// <summary>
    /// Negative values lower the total. Plain int addition wraps past int.MaxValue.
    /// </summary>
    public void updateChargeMoney(int value)
    {
        chargeMoney += value;
    }

    public void updateConsumeMoney(int value)
    {
        consumeMoney += value;
    }

    public void updateLotteryNumber(int value)
    {
        lotteryNumber += value;
    }

    public void updateSpecialLotteryNumber(int value)
    {
        specialLotteryNumber += value;
    }

    public void updateEquipmentSetLotteryNumber(int value)
    {
        equipmentSetLotteryNumber += value;
    }
}
