using UnityEngine;
using System.Collections.Generic;
using ElvoFen;

/// <summary>
/// 签到数据：服务器回的七天奖励、今天是第几天、今天签过没有(signed 0 为未签)
/// </summary>
public class SignInDataManager
{
    static SignInDataManager instance = new SignInDataManager();

    public int lastIndex;
    /// <summary>
    /// Defaults to 1, so until decode runs today counts as already signed.
    /// </summary>
    public int signed = 1;
    public List<Item> rewardList = new List<Item>();
    public bool showSignIn;
    public bool signinFirstShow = true;

    public static SignInDataManager getInstance()
    {
        return instance;
    }

    public void decode(int _lastIndex, List<Item> data, int _signed)
    {
        lastIndex = _lastIndex;
        // Copies the list, so later changes to the caller's list do not reach rewardList.
        rewardList = new List<Item>(data);
        signed = _signed;
    }
}
