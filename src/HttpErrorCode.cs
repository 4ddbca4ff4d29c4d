/*
 * Holds fifteen HTTP error codes with Chinese descriptions, and looks up localized descriptions by
 * code through TextDataManager.
 */
using UnityEngine;

public static class HttpErrorCode
{
    /// <summary>
    /// Parallel to CodeDesc: the description at each index belongs to the code at the same index,
    /// so both arrays must be edited together.
    /// </summary>
    public static int[] ErrorCode = 
    {
        1000,
        1001,
        1002,
        1003,
        1004,
        1005,
        1101,
        1102,
        1200,
        1201,
        1301,
        1302,
        1303,
        1304,
        1305
    };

    public static string[] CodeDesc =
    {
        "设备id错误",
        "gameid错误",
        "gameid为空",
        "token为空",
        "email格式错误",
        "密码为空",

        "获取账号信息失败",
        "获取账号计数失败",

        "账号已存在",
        "注册账号失败",

        "生成token失败",

        "token验证失败",
        "uid验证失败",

        "邮箱未注册",
        "密码验证错误"
    };

    public static string GetCodeDesc(int code)
    {
        // The key is built from the number, e.g. 1201 gives "HTTP_ERROR_CODE_DESC_1201"; passing
        // string.Empty makes a missing entry return "" instead of the key itself.
        string key = "HTTP_ERROR_CODE_DESC_" + code;
        return TextDataManager.GetText(key, string.Empty);
    }
}
