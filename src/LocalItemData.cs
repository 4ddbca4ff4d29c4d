/*
 * Holds an item's id, count, level and exp, and converts them to a four-int array and back.
 */
using UnityEngine;

public class LocalItemData
{
    public int id;
    public int num;
    public int level;
    public int exp;


    /// <summary>
    /// The parameter order (id, level, exp, num) differs from the array order (id, num, level,
    /// exp), and num defaults to one.
    /// </summary>
    public LocalItemData(int id, int level = 0, int exp = 0, int num = 1)
    {
        this.id = id;
        this.level = level;
        this.exp = exp;
        this.num = num;
    }
    public LocalItemData()
    {
    }

    public int[] serializeArrData()
    {
        int[] arr = new int[4];
        arr[0] = id;
        arr[1] = num;
        arr[2] = level;
        arr[3] = exp;
        return arr;
    }

    public void parseArrData(int[] arr)
    {
        id = arr[0];
        num = arr[1];
        level = arr[2];
        exp = arr[3];
    }
}
