/*
 * Holds one expedition task's state and converts it to and from a fixed eight-int array; both
 * methods use the same slot order, so a serialized array parses back to the same values.
 */
using UnityEngine;


public class LocalExpeditionTaskData
{
    public int dataId;
    public int status;
    public int startTime;
    public int[] heroIds;
    public int secondCost;
    public int awardRate;
    public int levelLimit;

    public LocalExpeditionTaskData()
    {
		heroIds = new int[2] { 0, 0 };
    }

    public int[] serializeArrData()
    {
        int[] arr = new int[8];
        arr[0] = dataId;
        arr[1] = status;
        arr[2] = startTime;
        arr[3] = heroIds[0];
        arr[4] = heroIds[1];
        arr[5] = secondCost;
        arr[6] = awardRate;
        arr[7] = levelLimit;

        return arr;
    }

    /// <summary>
    /// Reads slots 0 to 7 only, so an array shorter than eight throws.
    /// </summary>
    public void parseArrData(int[] arr)
    {
        dataId = arr[0];
        status = arr[1];
        startTime = arr[2];
        heroIds[0] = arr[3];
        heroIds[1] = arr[4];
        secondCost = arr[5];
        awardRate = arr[6];
        levelLimit = arr[7];
    }
}
