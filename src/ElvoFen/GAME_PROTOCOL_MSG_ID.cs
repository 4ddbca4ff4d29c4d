/*
 * Defines the fixed integer ids for the messages that client and server exchange, as a
 * protobuf-net contract enum. Every C2S member has an S2C partner whose value is one higher, and
 * ID_S2C_ERROR_CODE at 30001 is the single member without a partner. Values fall into bands
 * (10001–10108, 20001–20065, 25001–25002, 30001–30317) with gaps inside them, and source order
 * does not always follow the numbers. Protobuf binary encoding stores an enum field as its
 * integer, so renumbering a member changes what is written for it, while the repeated Name and
 * Value in each attribute keep the mapping explicit.
 */
using ProtoBuf;
#pragma warning disable CS1591, CS0612, NS1591

namespace ElvoFen
{
    /// <summary>
    /// The Name here sets the schema name protobuf-net uses for this enum, whatever the C#
    /// identifier is, and the underlying type is the default int.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"GAME_PROTOCOL_MSG_ID")]
    public enum GAME_PROTOCOL_MSG_ID
    {
        /// <summary>
        /// Values from 10001 to 10020 have no gaps, with each request on an odd value and its reply
        /// on the next even one, e.g. 10001 → 10002.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_C2S_SIGNIN_INFO", Value = 10001)]
        ID_C2S_SIGNIN_INFO = 10001,

        [global::ProtoBuf.ProtoEnum(Name = @"ID_S2C_SIGNIN_INFO", Value = 10002)]
        ID_S2C_SIGNIN_INFO = 10002,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_C2S_SIGNIN", Value = 10003)]
        ID_C2S_SIGNIN = 10003,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_S2C_SIGNIN", Value = 10004)]
        ID_S2C_SIGNIN = 10004,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_C2S_ACTIVITY_LIST", Value = 10005)]
        ID_C2S_ACTIVITY_LIST = 10005,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_S2C_ACTIVITY_LIST", Value = 10006)]
        ID_S2C_ACTIVITY_LIST = 10006,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_C2S_MAIL_LIST", Value = 10007)]
        ID_C2S_MAIL_LIST = 10007,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_S2C_MAIL_LIST", Value = 10008)]
        ID_S2C_MAIL_LIST = 10008,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_C2S_READ_MAIL", Value = 10009)]
        ID_C2S_READ_MAIL = 10009,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_S2C_READ_MAIL", Value = 10010)]
        ID_S2C_READ_MAIL = 10010,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_C2S_RANK_LIST", Value = 10011)]
        ID_C2S_RANK_LIST = 10011,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_S2C_RANK_LIST", Value = 10012)]
        ID_S2C_RANK_LIST = 10012,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_C2S_OWN_RANK", Value = 10013)]
        ID_C2S_OWN_RANK = 10013,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_S2C_OWN_RANK", Value = 10014)]
        ID_S2C_OWN_RANK = 10014,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_C2S_DRAW_ACTIVITY", Value = 10015)]
        ID_C2S_DRAW_ACTIVITY = 10015,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_S2C_DRAW_ACTIVITY", Value = 10016)]
        ID_S2C_DRAW_ACTIVITY = 10016,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_C2S_CARD", Value = 10017)]
        ID_C2S_CARD = 10017,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_S2C_CARD", Value = 10018)]
        ID_S2C_CARD = 10018,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_C2S_ACHIEVEMENT_INFO", Value = 10019)]
        ID_C2S_ACHIEVEMENT_INFO = 10019,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_S2C_ACHIEVEMENT_INFO", Value = 10020)]
        ID_S2C_ACHIEVEMENT_INFO = 10020,

        /// <summary>
        /// Numbering jumps from 10020 to 10100, and in this run the request takes the even value
        /// and the reply the odd one (10100 → 10101), so parity does not show a message's direction
        /// across the whole enum.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_C2S_GIFT_LIST", Value = 10100)]
        ID_C2S_GIFT_LIST = 10100,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_S2C_GIFT_LIST", Value = 10101)]
        ID_S2C_GIFT_LIST = 10101,
        /// <summary>
        /// Value 10102 has no member, because the reply above is 10101 and this request is 10103;
        /// casting 10102 to the enum gives an unnamed value for which Enum.IsDefined returns false.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_C2S_NOTICES", Value = 10103)]
        ID_C2S_NOTICES = 10103,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_S2C_NOTICES", Value = 10104)]
        ID_S2C_NOTICES = 10104,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_C2S_SHOP_VERSION", Value = 10105)]
        ID_C2S_SHOP_VERSION = 10105,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_S2C_SHOP_VERSION", Value = 10106)]
        ID_S2C_SHOP_VERSION = 10106,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_C2S_SHOP", Value = 10107)]
        ID_C2S_SHOP = 10107,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_S2C_SHOP", Value = 10108)]
        ID_S2C_SHOP = 10108,

        /// <summary>
        /// A second band starts at 20001 with odd requests and even replies again, and runs without
        /// gaps to 20032 when the members declared further down are counted.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_C2S_ACCOUNT_SHIFT", Value = 20001)]
        ID_C2S_ACCOUNT_SHIFT = 20001,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_S2C_ACCOUNT_SHIFT", Value = 20002)]
        ID_S2C_ACCOUNT_SHIFT = 20002,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_C2S_ACCOUNT_CLEAR", Value = 20003)]
        ID_C2S_ACCOUNT_CLEAR = 20003,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_S2C_ACCOUNT_CLEAR", Value = 20004)]
        ID_S2C_ACCOUNT_CLEAR = 20004,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_C2S_INFO_GET", Value = 20005)]
        ID_C2S_INFO_GET = 20005,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_S2C_INFO_GET", Value = 20006)]
        ID_S2C_INFO_GET = 20006,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_C2S_INFO_UPDATE", Value = 20007)]
        ID_C2S_INFO_UPDATE = 20007,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_S2C_INFO_UPDATE", Value = 20008)]
        ID_S2C_INFO_UPDATE = 20008,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_C2S_ACCOUNT_ON_OFF", Value = 20009)]
        ID_C2S_ACCOUNT_ON_OFF = 20009,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_S2C_ACCOUNT_ON_OFF", Value = 20010)]
        ID_S2C_ACCOUNT_ON_OFF = 20010,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_C2S_ACCOUNT_BIND", Value = 20011)]
        ID_C2S_ACCOUNT_BIND = 20011,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_S2C_ACCOUNT_BIND", Value = 20012)]
        ID_S2C_ACCOUNT_BIND = 20012,
        /// <summary>
        /// Up to 20016 the members are declared in numeric order, and the first break in that order
        /// comes at the 25001 pair below.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_C2S_USER_MONITOR", Value = 20013)]
        ID_C2S_USER_MONITOR = 20013,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_S2C_USER_MONITOR", Value = 20014)]
        ID_S2C_USER_MONITOR = 20014,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_C2S_MONITOR_CONFIG", Value = 20015)]
        ID_C2S_MONITOR_CONFIG = 20015,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_S2C_MONITOR_CONFIG", Value = 20016)]
        ID_S2C_MONITOR_CONFIG = 20016,

        /// <summary>
        /// These four pairs carry straight on from 20016, filling 20017 through 20024.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_C2S_GET_PVP", Value = 20017)]
        ID_C2S_GET_PVP = 20017,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_S2C_GET_PVP", Value = 20018)]
        ID_S2C_GET_PVP = 20018,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_C2S_START_PVP", Value = 20019)]
        ID_C2S_START_PVP = 20019,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_S2C_START_PVP", Value = 20020)]
        ID_S2C_START_PVP = 20020,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_C2S_END_PVP", Value = 20021)]
        ID_C2S_END_PVP = 20021,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_S2C_END_PVP", Value = 20022)]
        ID_S2C_END_PVP = 20022,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_C2S_PVPREFRESH_INFO", Value = 20023)]
        ID_C2S_PVPREFRESH_INFO = 20023,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_S2C_PVPREFRESH_INFO", Value = 20024)]
        ID_S2C_PVPREFRESH_INFO = 20024,

        /// <summary>
        /// This pair, 25001 and 25002, is declared between 20024 and 20025 but lies outside that
        /// sequence; Enum.GetValues sorts by value, so it lists these two after 20065 and not in
        /// source order.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_C2S_PAY_APPLE", Value = 25001)]
        ID_C2S_PAY_APPLE = 25001,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_S2C_PAY_APPLE", Value = 25002)]
        ID_S2C_PAY_APPLE = 25002,

        /// <summary>
        /// Numbering resumes at 20025, right after 20024, so the pair above takes no values from
        /// this run.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_C2S_GET_MONTHCARD", Value = 20025)]
        ID_C2S_GET_MONTHCARD = 20025,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_S2C_GET_MONTHCARD", Value = 20026)]
        ID_S2C_GET_MONTHCARD = 20026,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_C2S_BUY_MONTHCARD", Value = 20027)]
        ID_C2S_BUY_MONTHCARD = 20027,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_S2C_BUY_MONTHCARD", Value = 20028)]
        ID_S2C_BUY_MONTHCARD = 20028,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_C2S_TAKE_MONTHCARD_GIFT", Value = 20029)]
        ID_C2S_TAKE_MONTHCARD_GIFT = 20029,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_S2C_TAKE_MONTHCARD_GIFT", Value = 20030)]
        ID_S2C_TAKE_MONTHCARD_GIFT = 20030,

        /// <summary>
        /// This single pair, 20031 → 20032, closes the unbroken run that began at 20001.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_C2S_PAY_RECORD", Value = 20031)]
        ID_C2S_PAY_RECORD = 20031,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_S2C_PAY_RECORD", Value = 20032)]
        ID_S2C_PAY_RECORD = 20032,

        /// <summary>
        /// Values jump from 20032 to 20040, leaving 20033–20039 unassigned, and from here through
        /// 20065 each request is even with its reply on the following odd value, e.g. 20040 →
        /// 20041, which reverses the parity of the 20001–20032 run.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_C2S_CONTACT", Value = 20040)]
        ID_C2S_CONTACT = 20040,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_S2C_CONTACT", Value = 20041)]
        ID_S2C_CONTACT = 20041,

        /// <summary>
        /// Nothing is assigned to 20042–20049, and from 20050 this run has no further gaps up to
        /// 20065.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_C2S_ARCADE_RANK", Value = 20050)]
        ID_C2S_ARCADE_RANK = 20050,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_S2C_ARCADE_RANK", Value = 20051)]
        ID_S2C_ARCADE_RANK = 20051,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_C2S_ARCADE_UPDATE", Value = 20052)]
        ID_C2S_ARCADE_UPDATE = 20052,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_S2C_ARCADE_UPDATE", Value = 20053)]
        ID_S2C_ARCADE_UPDATE = 20053,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_C2S_ARCADE_AWARD", Value = 20054)]
        ID_C2S_ARCADE_AWARD = 20054,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_S2C_ARCADE_AWARD", Value = 20055)]
        ID_S2C_ARCADE_AWARD = 20055,

        /// <summary>
        /// The five pairs from 20056 to 20065 all keep the even-request pattern that starts at
        /// 20040.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_C2S_INFO_UPLOAD_CHECK", Value = 20056)]
        ID_C2S_INFO_UPLOAD_CHECK = 20056,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_S2C_INFO_UPLOAD_CHECK", Value = 20057)]
        ID_S2C_INFO_UPLOAD_CHECK = 20057,

        [global::ProtoBuf.ProtoEnum(Name = @"ID_C2S_INFO_DOWNLOAD_CHECK", Value = 20058)]
        ID_C2S_INFO_DOWNLOAD_CHECK = 20058,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_S2C_INFO_DOWNLOAD_CHECK", Value = 20059)]
        ID_S2C_INFO_DOWNLOAD_CHECK = 20059,

        [global::ProtoBuf.ProtoEnum(Name = @"ID_C2S_ACCOUNT_CHECK", Value = 20060)]
        ID_C2S_ACCOUNT_CHECK = 20060,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_S2C_ACCOUNT_CHECK", Value = 20061)]
        ID_S2C_ACCOUNT_CHECK = 20061,
        
        [global::ProtoBuf.ProtoEnum(Name = @"ID_C2S_BROADCAST_UPLOAD", Value = 20062)]
        ID_C2S_BROADCAST_UPLOAD = 20062,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_S2C_BROADCAST_UPLOAD", Value = 20063)]
        ID_S2C_BROADCAST_UPLOAD = 20063,
        
        [global::ProtoBuf.ProtoEnum(Name = @"ID_C2S_BROADCAST_DOWNLOAD", Value = 20064)]
        ID_C2S_BROADCAST_DOWNLOAD = 20064,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_S2C_BROADCAST_DOWNLOAD", Value = 20065)]
        ID_S2C_BROADCAST_DOWNLOAD = 20065,
        
        /// <summary>
        /// This reply has no request at 30000, so it does not fit the request-plus-one pairing, and
        /// subtracting one from it gives 30000, which names no member.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_S2C_ERROR_CODE", Value = 30001)]
        ID_S2C_ERROR_CODE = 30001,

        /// <summary>
        /// From 30002 to the end of the enum each request is even and its reply is the next odd
        /// value, e.g. 30002 → 30003 and 30316 → 30317.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_C2S_ANDROID_CODE", Value = 30002)]
        ID_C2S_ANDROID_CODE = 30002,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_S2C_ANDROID_CODE", Value = 30003)]
        ID_S2C_ANDROID_CODE = 30003,

        [global::ProtoBuf.ProtoEnum(Name = @"ID_C2S_GM", Value = 30004)]
        ID_C2S_GM = 30004,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_S2C_GM", Value = 30005)]
        ID_S2C_GM = 30005,

        [global::ProtoBuf.ProtoEnum(Name = @"ID_C2S_PAY_LOG", Value = 30006)]
        ID_C2S_PAY_LOG = 30006,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_S2C_PAY_LOG", Value = 30007)]
        ID_S2C_PAY_LOG = 30007,

        /// <summary>
        /// Later sub-bands open at round hundreds (30100, 30200 and 30300), so the values between
        /// them, such as 30008–30099 and 30104–30199, have no members.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_C2S_AISI_PAY_GET", Value = 30100)]
        ID_C2S_AISI_PAY_GET = 30100,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_S2C_AISI_PAY_GET", Value = 30101)]
        ID_S2C_AISI_PAY_GET = 30101,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_C2S_AISI_PAY_CHECK", Value = 30102)]
        ID_C2S_AISI_PAY_CHECK = 30102,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_S2C_AISI_PAY_CHECK", Value = 30103)]
        ID_S2C_AISI_PAY_CHECK = 30103,

        /// <summary>
        /// Two consecutive pairs, 30200 → 30201 and 30202 → 30203, fill this sub-band, and
        /// 30204–30299 stay unassigned.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_C2S_QQ_ACTIVATY", Value = 30200)]
        ID_C2S_QQ_ACTIVATY = 30200,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_S2C_QQ_ACTIVATY", Value = 30201)]
        ID_S2C_QQ_ACTIVATY = 30201,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_C2S_QQ_ACCOUNT", Value = 30202)]
        ID_C2S_QQ_ACCOUNT = 30202,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_S2C_QQ_ACCOUNT", Value = 30203)]
        ID_S2C_QQ_ACCOUNT = 30203,

        [global::ProtoBuf.ProtoEnum(Name = @"ID_C2S_PLUNDER_START", Value = 30300)]
        ID_C2S_PLUNDER_START = 30300,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_S2C_PLUNDER_START", Value = 30301)]
        ID_S2C_PLUNDER_START = 30301,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_C2S_PLUNDER_END", Value = 30302)]
        ID_C2S_PLUNDER_END = 30302,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_S2C_PLUNDER_END", Value = 30303)]
        ID_S2C_PLUNDER_END = 30303,
        /// <summary>
        /// After 30303 numbering skips to 30310, leaving 30304–30309 unassigned, and 30310 to 30317
        /// then follow with no gaps.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_C2S_PLUNDER_MATCH_LIST", Value = 30310)]
        ID_C2S_PLUNDER_MATCH_LIST = 30310,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_S2C_PLUNDER_MATCH_LIST", Value = 30311)]
        ID_S2C_PLUNDER_MATCH_LIST = 30311,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_C2S_PLUNDER_ENEMY_LIST", Value = 30312)]
        ID_C2S_PLUNDER_ENEMY_LIST = 30312,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_S2C_PLUNDER_ENEMY_LIST", Value = 30313)]
        ID_S2C_PLUNDER_ENEMY_LIST = 30313,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_C2S_PLUNDER_RECORD", Value = 30314)]
        ID_C2S_PLUNDER_RECORD = 30314,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_S2C_PLUNDER_RECORD", Value = 30315)]
        ID_S2C_PLUNDER_RECORD = 30315,
        /// <summary>
        /// 30317 is the highest value in the enum; only 107 members are spread over 10001–30317, so
        /// an array indexed directly by id would be mostly empty.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_C2S_DUNGEON_COLLECTION", Value = 30316)]
        ID_C2S_DUNGEON_COLLECTION = 30316,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_S2C_DUNGEON_COLLECTION", Value = 30317)]
        ID_S2C_DUNGEON_COLLECTION = 30317,
    }
}

#pragma warning restore CS1591, CS0612, NS1591
