using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

/// <summary>
/// The model half of the precompiled serializer: the type keys TypeModel asks for, the switch that
/// sends each key to its Write/Read pair, and the pairs the generated half lacks.
/// </summary>
public sealed partial class ProtoModelSerializer
{
 // A type's key is its index in this array; Serialize and Deserialize switch on that key.
 private static readonly Type[] knownTypes = new Type[] {
  typeof(ElvoFen.Activity),
  typeof(ElvoFen.ArcadeAward),
  typeof(ElvoFen.ArcadeRank),
  typeof(ElvoFen.CollectionAwardData),
  typeof(ElvoFen.DungeonData),
  typeof(ElvoFen.Equip),
  typeof(ElvoFen.Gift),
  typeof(ElvoFen.Hero_Data),
  typeof(ElvoFen.Item),
  typeof(ElvoFen.Mail),
  typeof(ElvoFen.MonthCard),
  typeof(ElvoFen.MsgAccountBindRep),
  typeof(ElvoFen.MsgAccountBindReq),
  typeof(ElvoFen.MsgAccountCheckRep),
  typeof(ElvoFen.MsgAccountCheckReq),
  typeof(ElvoFen.MsgAccountClearRep),
  typeof(ElvoFen.MsgAccountClearReq),
  typeof(ElvoFen.MsgAccountOnOffRep),
  typeof(ElvoFen.MsgAccountOnOffReq),
  typeof(ElvoFen.MsgAccountShiftRep),
  typeof(ElvoFen.MsgAccountShiftReq),
  typeof(ElvoFen.MsgActivityListRep),
  typeof(ElvoFen.MsgActivityListReq),
  typeof(ElvoFen.MsgAisiPayCheckRep),
  typeof(ElvoFen.MsgAisiPayCheckReq),
  typeof(ElvoFen.MsgAisiPayGetRep),
  typeof(ElvoFen.MsgAisiPayGetReq),
  typeof(ElvoFen.MsgAndroidCodeRep),
  typeof(ElvoFen.MsgAndroidCodeReq),
  typeof(ElvoFen.MsgArcadeAwardRep),
  typeof(ElvoFen.MsgArcadeAwardReq),
  typeof(ElvoFen.MsgArcadeRankRep),
  typeof(ElvoFen.MsgArcadeRankReq),
  typeof(ElvoFen.MsgArcadeUpdateRep),
  typeof(ElvoFen.MsgArcadeUpdateReq),
  typeof(ElvoFen.MsgBuyMonthCardRep),
  typeof(ElvoFen.MsgBuyMonthCardReq),
  typeof(ElvoFen.MsgCardRep),
  typeof(ElvoFen.MsgCardReq),
  typeof(ElvoFen.MsgContactRep),
  typeof(ElvoFen.MsgContactReq),
  typeof(ElvoFen.MsgDrawActivityRep),
  typeof(ElvoFen.MsgDrawActivityReq),
  typeof(ElvoFen.MsgDungeonCollectionRep),
  typeof(ElvoFen.MsgDungeonCollectionReq),
  typeof(ElvoFen.MsgEndFightRep),
  typeof(ElvoFen.MsgEndFightReq),
  typeof(ElvoFen.MsgErrorCodeRep),
  typeof(ElvoFen.MsgGMRep),
  typeof(ElvoFen.MsgGMReq),
  typeof(ElvoFen.MsgGetMonthCardsRep),
  typeof(ElvoFen.MsgGetMonthCardsReq),
  typeof(ElvoFen.MsgGetPVPListRep),
  typeof(ElvoFen.MsgGetPVPListReq),
  typeof(ElvoFen.MsgGiftListRep),
  typeof(ElvoFen.MsgGiftListReq),
  typeof(ElvoFen.MsgInfoDownloadCheckRep),
  typeof(ElvoFen.MsgInfoDownloadCheckReq),
  typeof(ElvoFen.MsgInfoGetRep),
  typeof(ElvoFen.MsgInfoGetReq),
  typeof(ElvoFen.MsgInfoUpdateRep),
  typeof(ElvoFen.MsgInfoUpdateReq),
  typeof(ElvoFen.MsgInfoUploadCheckRep),
  typeof(ElvoFen.MsgInfoUploadCheckReq),
  typeof(ElvoFen.MsgMailListRep),
  typeof(ElvoFen.MsgMailListReq),
  typeof(ElvoFen.MsgMonitorConfigRep),
  typeof(ElvoFen.MsgNoticesRep),
  typeof(ElvoFen.MsgNoticesReq),
  typeof(ElvoFen.MsgPayAppleRep),
  typeof(ElvoFen.MsgPayAppleReq),
  typeof(ElvoFen.MsgPayLogRep),
  typeof(ElvoFen.MsgPayLogReq),
  typeof(ElvoFen.MsgPayRecordRep),
  typeof(ElvoFen.MsgPayRecordReq),
  typeof(ElvoFen.MsgPlunderEndRep),
  typeof(ElvoFen.MsgPlunderEndReq),
  typeof(ElvoFen.MsgPlunderEnemyListRep),
  typeof(ElvoFen.MsgPlunderEnemyListReq),
  typeof(ElvoFen.MsgPlunderMatchListRep),
  typeof(ElvoFen.MsgPlunderMatchListReq),
  typeof(ElvoFen.MsgPlunderRecordRep),
  typeof(ElvoFen.MsgPlunderRecordReq),
  typeof(ElvoFen.MsgPlunderStartRep),
  typeof(ElvoFen.MsgPlunderStartReq),
  typeof(ElvoFen.MsgRankListRep),
  typeof(ElvoFen.MsgRankListReq),
  typeof(ElvoFen.MsgReadMailRep),
  typeof(ElvoFen.MsgReadMailReq),
  typeof(ElvoFen.MsgShopRep),
  typeof(ElvoFen.MsgShopReq),
  typeof(ElvoFen.MsgShopVersionRep),
  typeof(ElvoFen.MsgShopVersionReq),
  typeof(ElvoFen.MsgSignInInfoRep),
  typeof(ElvoFen.MsgSignInInfoReq),
  typeof(ElvoFen.MsgSignInRep),
  typeof(ElvoFen.MsgSignInReq),
  typeof(ElvoFen.MsgStartFightRep),
  typeof(ElvoFen.MsgStartFightReq),
  typeof(ElvoFen.MsgTakeMonthCardGiftRep),
  typeof(ElvoFen.MsgUserMonitorRep),
  typeof(ElvoFen.MsgUserMonitorReq),
  typeof(ElvoFen.PVPEquip),
  typeof(ElvoFen.PVPPlayer),
  typeof(ElvoFen.PVPProperty),
  typeof(ElvoFen.PVPSkill),
  typeof(ElvoFen.PlunderPlayerData),
  typeof(ElvoFen.PlunderPlayerDataSimple),
  typeof(ElvoFen.PlunderRecordData),
  typeof(ElvoFen.Rank),
  typeof(ElvoFen.ValueArray),
  typeof(ElvoFen.ValueBool),
  typeof(ElvoFen.ValueBoolAry),
  typeof(ElvoFen.ValueInt),
  typeof(ElvoFen.ValueIntMap),
  typeof(ElvoFen.ValueObject),
  typeof(ElvoFen.ValueString),
  typeof(ElvoFen.ValueStringAry),
  typeof(ElvoFen.ValueStringMap)
 };

 /// <summary>
 /// Array.IndexOf searches linearly. A type not in knownTypes gives -1, meaning this model has no
 /// serializer for it.
 /// </summary>
 protected override int GetKeyImpl(Type key)
 {
  return Array.IndexOf(knownTypes, key);
 }

 /// <summary>
 /// Each case number must equal the type's position in knownTypes. Inserting a type shifts every
 /// later key, so knownTypes and both switches must change together. A key with no case writes
 /// nothing.
 /// </summary>
 protected override void Serialize(int key, object value, ProtoWriter dest)
 {
  switch (key)
  {
   case 0: Write((ElvoFen.Activity)value, dest); return;
   case 1: Write((ElvoFen.ArcadeAward)value, dest); return;
   case 2: Write((ElvoFen.ArcadeRank)value, dest); return;
   case 3: Write((ElvoFen.CollectionAwardData)value, dest); return;
   case 4: Write((ElvoFen.DungeonData)value, dest); return;
   case 5: Write((ElvoFen.Equip)value, dest); return;
   case 6: Write((ElvoFen.Gift)value, dest); return;
   case 7: Write((ElvoFen.Hero_Data)value, dest); return;
   case 8: Write((ElvoFen.Item)value, dest); return;
   case 9: Write((ElvoFen.Mail)value, dest); return;
   case 10: Write((ElvoFen.MonthCard)value, dest); return;
   case 11: Write((ElvoFen.MsgAccountBindRep)value, dest); return;
   case 12: Write((ElvoFen.MsgAccountBindReq)value, dest); return;
   case 13: Write((ElvoFen.MsgAccountCheckRep)value, dest); return;
   case 14: Write((ElvoFen.MsgAccountCheckReq)value, dest); return;
   case 15: Write((ElvoFen.MsgAccountClearRep)value, dest); return;
   case 16: Write((ElvoFen.MsgAccountClearReq)value, dest); return;
   case 17: Write((ElvoFen.MsgAccountOnOffRep)value, dest); return;
   case 18: Write((ElvoFen.MsgAccountOnOffReq)value, dest); return;
   case 19: Write((ElvoFen.MsgAccountShiftRep)value, dest); return;
   case 20: Write((ElvoFen.MsgAccountShiftReq)value, dest); return;
   case 21: Write((ElvoFen.MsgActivityListRep)value, dest); return;
   case 22: Write((ElvoFen.MsgActivityListReq)value, dest); return;
   case 23: Write((ElvoFen.MsgAisiPayCheckRep)value, dest); return;
   case 24: Write((ElvoFen.MsgAisiPayCheckReq)value, dest); return;
   case 25: Write((ElvoFen.MsgAisiPayGetRep)value, dest); return;
   case 26: Write((ElvoFen.MsgAisiPayGetReq)value, dest); return;
   case 27: Write((ElvoFen.MsgAndroidCodeRep)value, dest); return;
   case 28: Write((ElvoFen.MsgAndroidCodeReq)value, dest); return;
   case 29: Write((ElvoFen.MsgArcadeAwardRep)value, dest); return;
   case 30: Write((ElvoFen.MsgArcadeAwardReq)value, dest); return;
   case 31: Write((ElvoFen.MsgArcadeRankRep)value, dest); return;
   case 32: Write((ElvoFen.MsgArcadeRankReq)value, dest); return;
   case 33: Write((ElvoFen.MsgArcadeUpdateRep)value, dest); return;
   case 34: Write((ElvoFen.MsgArcadeUpdateReq)value, dest); return;
   case 35: Write((ElvoFen.MsgBuyMonthCardRep)value, dest); return;
   case 36: Write((ElvoFen.MsgBuyMonthCardReq)value, dest); return;
   case 37: Write((ElvoFen.MsgCardRep)value, dest); return;
   case 38: Write((ElvoFen.MsgCardReq)value, dest); return;
   case 39: Write((ElvoFen.MsgContactRep)value, dest); return;
   case 40: Write((ElvoFen.MsgContactReq)value, dest); return;
   case 41: Write((ElvoFen.MsgDrawActivityRep)value, dest); return;
   case 42: Write((ElvoFen.MsgDrawActivityReq)value, dest); return;
   case 43: Write((ElvoFen.MsgDungeonCollectionRep)value, dest); return;
   case 44: Write((ElvoFen.MsgDungeonCollectionReq)value, dest); return;
   case 45: Write((ElvoFen.MsgEndFightRep)value, dest); return;
   case 46: Write((ElvoFen.MsgEndFightReq)value, dest); return;
   case 47: Write((ElvoFen.MsgErrorCodeRep)value, dest); return;
   case 48: Write((ElvoFen.MsgGMRep)value, dest); return;
   case 49: Write((ElvoFen.MsgGMReq)value, dest); return;
   case 50: Write((ElvoFen.MsgGetMonthCardsRep)value, dest); return;
   case 51: Write((ElvoFen.MsgGetMonthCardsReq)value, dest); return;
   case 52: Write((ElvoFen.MsgGetPVPListRep)value, dest); return;
   case 53: Write((ElvoFen.MsgGetPVPListReq)value, dest); return;
   case 54: Write((ElvoFen.MsgGiftListRep)value, dest); return;
   case 55: Write((ElvoFen.MsgGiftListReq)value, dest); return;
   case 56: Write((ElvoFen.MsgInfoDownloadCheckRep)value, dest); return;
   case 57: Write((ElvoFen.MsgInfoDownloadCheckReq)value, dest); return;
   case 58: Write((ElvoFen.MsgInfoGetRep)value, dest); return;
   case 59: Write((ElvoFen.MsgInfoGetReq)value, dest); return;
   case 60: Write((ElvoFen.MsgInfoUpdateRep)value, dest); return;
   case 61: Write((ElvoFen.MsgInfoUpdateReq)value, dest); return;
   case 62: Write((ElvoFen.MsgInfoUploadCheckRep)value, dest); return;
   case 63: Write((ElvoFen.MsgInfoUploadCheckReq)value, dest); return;
   case 64: Write((ElvoFen.MsgMailListRep)value, dest); return;
   case 65: Write((ElvoFen.MsgMailListReq)value, dest); return;
   case 66: Write((ElvoFen.MsgMonitorConfigRep)value, dest); return;
   case 67: Write((ElvoFen.MsgNoticesRep)value, dest); return;
   case 68: Write((ElvoFen.MsgNoticesReq)value, dest); return;
   case 69: Write((ElvoFen.MsgPayAppleRep)value, dest); return;
   case 70: Write((ElvoFen.MsgPayAppleReq)value, dest); return;
   case 71: Write((ElvoFen.MsgPayLogRep)value, dest); return;
   case 72: Write((ElvoFen.MsgPayLogReq)value, dest); return;
   case 73: Write((ElvoFen.MsgPayRecordRep)value, dest); return;
   case 74: Write((ElvoFen.MsgPayRecordReq)value, dest); return;
   case 75: Write((ElvoFen.MsgPlunderEndRep)value, dest); return;
   case 76: Write((ElvoFen.MsgPlunderEndReq)value, dest); return;
   case 77: Write((ElvoFen.MsgPlunderEnemyListRep)value, dest); return;
   case 78: Write((ElvoFen.MsgPlunderEnemyListReq)value, dest); return;
   case 79: Write((ElvoFen.MsgPlunderMatchListRep)value, dest); return;
   case 80: Write((ElvoFen.MsgPlunderMatchListReq)value, dest); return;
   case 81: Write((ElvoFen.MsgPlunderRecordRep)value, dest); return;
   case 82: Write((ElvoFen.MsgPlunderRecordReq)value, dest); return;
   case 83: Write((ElvoFen.MsgPlunderStartRep)value, dest); return;
   case 84: Write((ElvoFen.MsgPlunderStartReq)value, dest); return;
   case 85: Write((ElvoFen.MsgRankListRep)value, dest); return;
   case 86: Write((ElvoFen.MsgRankListReq)value, dest); return;
   case 87: Write((ElvoFen.MsgReadMailRep)value, dest); return;
   case 88: Write((ElvoFen.MsgReadMailReq)value, dest); return;
   case 89: Write((ElvoFen.MsgShopRep)value, dest); return;
   case 90: Write((ElvoFen.MsgShopReq)value, dest); return;
   case 91: Write((ElvoFen.MsgShopVersionRep)value, dest); return;
   case 92: Write((ElvoFen.MsgShopVersionReq)value, dest); return;
   case 93: Write((ElvoFen.MsgSignInInfoRep)value, dest); return;
   case 94: Write((ElvoFen.MsgSignInInfoReq)value, dest); return;
   case 95: Write((ElvoFen.MsgSignInRep)value, dest); return;
   case 96: Write((ElvoFen.MsgSignInReq)value, dest); return;
   case 97: Write((ElvoFen.MsgStartFightRep)value, dest); return;
   case 98: Write((ElvoFen.MsgStartFightReq)value, dest); return;
   case 99: Write((ElvoFen.MsgTakeMonthCardGiftRep)value, dest); return;
   case 100: Write((ElvoFen.MsgUserMonitorRep)value, dest); return;
   case 101: Write((ElvoFen.MsgUserMonitorReq)value, dest); return;
   case 102: Write((ElvoFen.PVPEquip)value, dest); return;
   case 103: Write((ElvoFen.PVPPlayer)value, dest); return;
   case 104: Write((ElvoFen.PVPProperty)value, dest); return;
   case 105: Write((ElvoFen.PVPSkill)value, dest); return;
   case 106: Write((ElvoFen.PlunderPlayerData)value, dest); return;
   case 107: Write((ElvoFen.PlunderPlayerDataSimple)value, dest); return;
   case 108: Write((ElvoFen.PlunderRecordData)value, dest); return;
   case 109: Write((ElvoFen.Rank)value, dest); return;
   case 110: Write((ElvoFen.ValueArray)value, dest); return;
   case 111: Write((ElvoFen.ValueBool)value, dest); return;
   case 112: Write((ElvoFen.ValueBoolAry)value, dest); return;
   case 113: Write((ElvoFen.ValueInt)value, dest); return;
   case 114: Write((ElvoFen.ValueIntMap)value, dest); return;
   case 115: Write((ElvoFen.ValueObject)value, dest); return;
   case 116: Write((ElvoFen.ValueString)value, dest); return;
   case 117: Write((ElvoFen.ValueStringAry)value, dest); return;
   case 118: Write((ElvoFen.ValueStringMap)value, dest); return;
  }
 }

 /// <summary>
 /// A non-null value is read into and merged with; a null value makes Read create the object. A key
 /// with no case returns null.
 /// </summary>
 protected override object Deserialize(int key, object value, ProtoReader source)
 {
  switch (key)
  {
   case 0: return Read((ElvoFen.Activity)value, source);
   case 1: return Read((ElvoFen.ArcadeAward)value, source);
   case 2: return Read((ElvoFen.ArcadeRank)value, source);
   case 3: return Read((ElvoFen.CollectionAwardData)value, source);
   case 4: return Read((ElvoFen.DungeonData)value, source);
   case 5: return Read((ElvoFen.Equip)value, source);
   case 6: return Read((ElvoFen.Gift)value, source);
   case 7: return Read((ElvoFen.Hero_Data)value, source);
   case 8: return Read((ElvoFen.Item)value, source);
   case 9: return Read((ElvoFen.Mail)value, source);
   case 10: return Read((ElvoFen.MonthCard)value, source);
   case 11: return Read((ElvoFen.MsgAccountBindRep)value, source);
   case 12: return Read((ElvoFen.MsgAccountBindReq)value, source);
   case 13: return Read((ElvoFen.MsgAccountCheckRep)value, source);
   case 14: return Read((ElvoFen.MsgAccountCheckReq)value, source);
   case 15: return Read((ElvoFen.MsgAccountClearRep)value, source);
   case 16: return Read((ElvoFen.MsgAccountClearReq)value, source);
   case 17: return Read((ElvoFen.MsgAccountOnOffRep)value, source);
   case 18: return Read((ElvoFen.MsgAccountOnOffReq)value, source);
   case 19: return Read((ElvoFen.MsgAccountShiftRep)value, source);
   case 20: return Read((ElvoFen.MsgAccountShiftReq)value, source);
   case 21: return Read((ElvoFen.MsgActivityListRep)value, source);
   case 22: return Read((ElvoFen.MsgActivityListReq)value, source);
   case 23: return Read((ElvoFen.MsgAisiPayCheckRep)value, source);
   case 24: return Read((ElvoFen.MsgAisiPayCheckReq)value, source);
   case 25: return Read((ElvoFen.MsgAisiPayGetRep)value, source);
   case 26: return Read((ElvoFen.MsgAisiPayGetReq)value, source);
   case 27: return Read((ElvoFen.MsgAndroidCodeRep)value, source);
   case 28: return Read((ElvoFen.MsgAndroidCodeReq)value, source);
   case 29: return Read((ElvoFen.MsgArcadeAwardRep)value, source);
   case 30: return Read((ElvoFen.MsgArcadeAwardReq)value, source);
   case 31: return Read((ElvoFen.MsgArcadeRankRep)value, source);
   case 32: return Read((ElvoFen.MsgArcadeRankReq)value, source);
   case 33: return Read((ElvoFen.MsgArcadeUpdateRep)value, source);
   case 34: return Read((ElvoFen.MsgArcadeUpdateReq)value, source);
   case 35: return Read((ElvoFen.MsgBuyMonthCardRep)value, source);
   case 36: return Read((ElvoFen.MsgBuyMonthCardReq)value, source);
   case 37: return Read((ElvoFen.MsgCardRep)value, source);
   case 38: return Read((ElvoFen.MsgCardReq)value, source);
   case 39: return Read((ElvoFen.MsgContactRep)value, source);
   case 40: return Read((ElvoFen.MsgContactReq)value, source);
   case 41: return Read((ElvoFen.MsgDrawActivityRep)value, source);
   case 42: return Read((ElvoFen.MsgDrawActivityReq)value, source);
   case 43: return Read((ElvoFen.MsgDungeonCollectionRep)value, source);
   case 44: return Read((ElvoFen.MsgDungeonCollectionReq)value, source);
   case 45: return Read((ElvoFen.MsgEndFightRep)value, source);
   case 46: return Read((ElvoFen.MsgEndFightReq)value, source);
   case 47: return Read((ElvoFen.MsgErrorCodeRep)value, source);
   case 48: return Read((ElvoFen.MsgGMRep)value, source);
   case 49: return Read((ElvoFen.MsgGMReq)value, source);
   case 50: return Read((ElvoFen.MsgGetMonthCardsRep)value, source);
   case 51: return Read((ElvoFen.MsgGetMonthCardsReq)value, source);
   case 52: return Read((ElvoFen.MsgGetPVPListRep)value, source);
   case 53: return Read((ElvoFen.MsgGetPVPListReq)value, source);
   case 54: return Read((ElvoFen.MsgGiftListRep)value, source);
   case 55: return Read((ElvoFen.MsgGiftListReq)value, source);
   case 56: return Read((ElvoFen.MsgInfoDownloadCheckRep)value, source);
   case 57: return Read((ElvoFen.MsgInfoDownloadCheckReq)value, source);
   case 58: return Read((ElvoFen.MsgInfoGetRep)value, source);
   case 59: return Read((ElvoFen.MsgInfoGetReq)value, source);
   case 60: return Read((ElvoFen.MsgInfoUpdateRep)value, source);
   case 61: return Read((ElvoFen.MsgInfoUpdateReq)value, source);
   case 62: return Read((ElvoFen.MsgInfoUploadCheckRep)value, source);
   case 63: return Read((ElvoFen.MsgInfoUploadCheckReq)value, source);
   case 64: return Read((ElvoFen.MsgMailListRep)value, source);
   case 65: return Read((ElvoFen.MsgMailListReq)value, source);
   case 66: return Read((ElvoFen.MsgMonitorConfigRep)value, source);
   case 67: return Read((ElvoFen.MsgNoticesRep)value, source);
   case 68: return Read((ElvoFen.MsgNoticesReq)value, source);
   case 69: return Read((ElvoFen.MsgPayAppleRep)value, source);
   case 70: return Read((ElvoFen.MsgPayAppleReq)value, source);
   case 71: return Read((ElvoFen.MsgPayLogRep)value, source);
   case 72: return Read((ElvoFen.MsgPayLogReq)value, source);
   case 73: return Read((ElvoFen.MsgPayRecordRep)value, source);
   case 74: return Read((ElvoFen.MsgPayRecordReq)value, source);
   case 75: return Read((ElvoFen.MsgPlunderEndRep)value, source);
   case 76: return Read((ElvoFen.MsgPlunderEndReq)value, source);
   case 77: return Read((ElvoFen.MsgPlunderEnemyListRep)value, source);
   case 78: return Read((ElvoFen.MsgPlunderEnemyListReq)value, source);
   case 79: return Read((ElvoFen.MsgPlunderMatchListRep)value, source);
   case 80: return Read((ElvoFen.MsgPlunderMatchListReq)value, source);
   case 81: return Read((ElvoFen.MsgPlunderRecordRep)value, source);
   case 82: return Read((ElvoFen.MsgPlunderRecordReq)value, source);
   case 83: return Read((ElvoFen.MsgPlunderStartRep)value, source);
   case 84: return Read((ElvoFen.MsgPlunderStartReq)value, source);
   case 85: return Read((ElvoFen.MsgRankListRep)value, source);
   case 86: return Read((ElvoFen.MsgRankListReq)value, source);
   case 87: return Read((ElvoFen.MsgReadMailRep)value, source);
   case 88: return Read((ElvoFen.MsgReadMailReq)value, source);
   case 89: return Read((ElvoFen.MsgShopRep)value, source);
   case 90: return Read((ElvoFen.MsgShopReq)value, source);
   case 91: return Read((ElvoFen.MsgShopVersionRep)value, source);
   case 92: return Read((ElvoFen.MsgShopVersionReq)value, source);
   case 93: return Read((ElvoFen.MsgSignInInfoRep)value, source);
   case 94: return Read((ElvoFen.MsgSignInInfoReq)value, source);
   case 95: return Read((ElvoFen.MsgSignInRep)value, source);
   case 96: return Read((ElvoFen.MsgSignInReq)value, source);
   case 97: return Read((ElvoFen.MsgStartFightRep)value, source);
   case 98: return Read((ElvoFen.MsgStartFightReq)value, source);
   case 99: return Read((ElvoFen.MsgTakeMonthCardGiftRep)value, source);
   case 100: return Read((ElvoFen.MsgUserMonitorRep)value, source);
   case 101: return Read((ElvoFen.MsgUserMonitorReq)value, source);
   case 102: return Read((ElvoFen.PVPEquip)value, source);
   case 103: return Read((ElvoFen.PVPPlayer)value, source);
   case 104: return Read((ElvoFen.PVPProperty)value, source);
   case 105: return Read((ElvoFen.PVPSkill)value, source);
   case 106: return Read((ElvoFen.PlunderPlayerData)value, source);
   case 107: return Read((ElvoFen.PlunderPlayerDataSimple)value, source);
   case 108: return Read((ElvoFen.PlunderRecordData)value, source);
   case 109: return Read((ElvoFen.Rank)value, source);
   case 110: return Read((ElvoFen.ValueArray)value, source);
   case 111: return Read((ElvoFen.ValueBool)value, source);
   case 112: return Read((ElvoFen.ValueBoolAry)value, source);
   case 113: return Read((ElvoFen.ValueInt)value, source);
   case 114: return Read((ElvoFen.ValueIntMap)value, source);
   case 115: return Read((ElvoFen.ValueObject)value, source);
   case 116: return Read((ElvoFen.ValueString)value, source);
   case 117: return Read((ElvoFen.ValueStringAry)value, source);
   case 118: return Read((ElvoFen.ValueStringMap)value, source);
  }
  return null;
 }

 // Numbers and flags are always written, as in the generated half; a null string is left out.
 private static void WInt(int field, int value, ProtoWriter dest)
 {
  ProtoWriter.WriteFieldHeader(field, WireType.Variant, dest);
  ProtoWriter.WriteInt32(value, dest);
 }

 /// <summary>
 /// Used for Gift.timeEnd. A value above the int range survives only if the reader also uses
 /// ReadInt64.
 /// </summary>
 private static void WLong(int field, long value, ProtoWriter dest)
 {
  ProtoWriter.WriteFieldHeader(field, WireType.Variant, dest);
  ProtoWriter.WriteInt64(value, dest);
 }

 private static void WBool(int field, bool value, ProtoWriter dest)
 {
  ProtoWriter.WriteFieldHeader(field, WireType.Variant, dest);
  ProtoWriter.WriteBoolean(value, dest);
 }

 /// <summary>
 /// Always four bytes as Fixed32, whatever the value; the read side must use ReadSingle.
 /// </summary>
 private static void WFloat(int field, float value, ProtoWriter dest)
 {
  ProtoWriter.WriteFieldHeader(field, WireType.Fixed32, dest);
  ProtoWriter.WriteSingle(value, dest);
 }

 /// <summary>
 /// An empty string is still written. Only null is left out, and then a reader keeps its own
 /// default for the field.
 /// </summary>
 private static void WStr(int field, string value, ProtoWriter dest)
 {
  if (value == null) return;
  ProtoWriter.WriteFieldHeader(field, WireType.String, dest);
  ProtoWriter.WriteString(value, dest);
 }

 // A nested message is framed by StartSubItem/EndSubItem; a null one is left out.
 private static void WSub<T>(int field, T value, Action<T, ProtoWriter> write, ProtoWriter dest) where T : class
 {
  if (value == null) return;
  ProtoWriter.WriteFieldHeader(field, WireType.String, dest);
  SubItemToken token = ProtoWriter.StartSubItem(value, dest);
  write(value, dest);
  ProtoWriter.EndSubItem(token, dest);
 }

 // Lists are written unpacked: one field header per element.
 private static void WList<T>(int field, List<T> list, Action<T, ProtoWriter> write, ProtoWriter dest) where T : class
 {
  foreach (T item in list) WSub(field, item, write, dest);
 }

 /// <summary>
 /// [4, 9] becomes two varint fields with the same number. RScalars reads this form as well as the
 /// packed one.
 /// </summary>
 private static void WInts(int field, List<int> list, ProtoWriter dest)
 {
  foreach (int item in list) WInt(field, item, dest);
 }

 private static void WBools(int field, List<bool> list, ProtoWriter dest)
 {
  foreach (bool item in list) WBool(field, item, dest);
 }

 /// <summary>
 /// Null entries are skipped, so ["a", null, "b"] reads back as ["a", "b"].
 /// </summary>
 private static void WStrs(int field, List<string> list, ProtoWriter dest)
 {
  foreach (string item in list) WStr(field, item, dest);
 }

 // The existing nested object is passed in, so a repeated field merges into it.
 private static T RSub<T>(T instance, Func<T, ProtoReader, T> read, ProtoReader source)
 {
  SubItemToken token = ProtoReader.StartSubItem(source);
  T value = read(instance, source);
  ProtoReader.EndSubItem(token, source);
  return value;
 }

 // Each entry is read into a fresh object and appended; a run of the same field is read in one pass.
 private static void RList<T>(List<T> list, Func<T, ProtoReader, T> read, ProtoReader source) where T : class
 {
  int field = source.FieldNumber;
  do list.Add(RSub<T>(null, read, source)); while (source.TryReadFieldHeader(field));
 }

 // Repeated numbers and flags are taken packed (one length-prefixed run) or unpacked.
 private static void RScalars<T>(List<T> list, ProtoReader source, Func<ProtoReader, T> read)
 {
  if (source.WireType == WireType.String)
  {
   SubItemToken token = ProtoReader.StartSubItem(source);
   while (ProtoReader.HasSubValue(WireType.Variant, source)) list.Add(read(source));
   ProtoReader.EndSubItem(token, source);
   return;
  }
  // Unpacked form: the first value's header has already been read by the caller.
  int field = source.FieldNumber;
  do list.Add(read(source)); while (source.TryReadFieldHeader(field));
 }

 private static void RInts(List<int> list, ProtoReader source)
 {
  RScalars(list, source, r => r.ReadInt32());
 }

 private static void RBools(List<bool> list, ProtoReader source)
 {
  RScalars(list, source, r => r.ReadBoolean());
 }

 /// <summary>
 /// Strings are length-delimited and cannot be packed, so only the unpacked run is read.
 /// </summary>
 private static void RStrs(List<string> list, ProtoReader source)
 {
  int field = source.FieldNumber;
  do list.Add(source.ReadString()); while (source.TryReadFieldHeader(field));
 }

 /// <summary>
 /// activityId, type and drawed are always written, even as 0 or false. title, content and the two
 /// time strings are left out when null. The times travel as strings.
 /// </summary>
 private static void Write(ElvoFen.Activity instance, ProtoWriter dest)
 {
  WInt(1, instance.activityId, dest);
  WInt(2, instance.type, dest);
  WStr(3, instance.title, dest);
  WStr(4, instance.content, dest);
  WStr(5, instance.startTime, dest);
  WStr(6, instance.endTime, dest);
  WBool(7, instance.drawed, dest);
  // Fields that an earlier Read kept as unknown are appended after the known ones, so a round trip
  // preserves them.
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.Activity Read(ElvoFen.Activity instance, ProtoReader source)
 {
  // NoteObject registers the new object with the reader for reference tracking before any field is
  // read. This pattern repeats in every Read below.
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.Activity(), source);
  int num;
  // ReadFieldHeader returns 0 at the end of this message or sub-message. A scalar field seen twice
  // keeps the last value, and unknown numbers go to extension data instead of failing.
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.activityId = source.ReadInt32(); break;
   case 2: instance.type = source.ReadInt32(); break;
   case 3: instance.title = source.ReadString(); break;
   case 4: instance.content = source.ReadString(); break;
   case 5: instance.startTime = source.ReadString(); break;
   case 6: instance.endTime = source.ReadString(); break;
   case 7: instance.drawed = source.ReadBoolean(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// Three reward slots of type, item id and count sit at fields 3–5, 6–8 and 9–11. An unused slot
 /// is still written as zeros.
 /// </summary>
 private static void Write(ElvoFen.ArcadeAward instance, ProtoWriter dest)
 {
  WInt(1, instance.rank_min, dest);
  WInt(2, instance.rank_max, dest);
  WInt(3, instance.type1, dest);
  WInt(4, instance.itemid1, dest);
  WInt(5, instance.num1, dest);
  WInt(6, instance.type2, dest);
  WInt(7, instance.itemid2, dest);
  WInt(8, instance.num2, dest);
  WInt(9, instance.type3, dest);
  WInt(10, instance.itemid3, dest);
  WInt(11, instance.num3, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.ArcadeAward Read(ElvoFen.ArcadeAward instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.ArcadeAward(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.rank_min = source.ReadInt32(); break;
   case 2: instance.rank_max = source.ReadInt32(); break;
   case 3: instance.type1 = source.ReadInt32(); break;
   case 4: instance.itemid1 = source.ReadInt32(); break;
   case 5: instance.num1 = source.ReadInt32(); break;
   case 6: instance.type2 = source.ReadInt32(); break;
   case 7: instance.itemid2 = source.ReadInt32(); break;
   case 8: instance.num2 = source.ReadInt32(); break;
   case 9: instance.type3 = source.ReadInt32(); break;
   case 10: instance.itemid3 = source.ReadInt32(); break;
   case 11: instance.num3 = source.ReadInt32(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// Twelve fields, all ints except area and name. Only those two strings can be absent on the wire.
 /// </summary>
 private static void Write(ElvoFen.ArcadeRank instance, ProtoWriter dest)
 {
  WInt(1, instance.uid, dest);
  WInt(2, instance.rank, dest);
  WStr(3, instance.area, dest);
  WStr(4, instance.name, dest);
  WInt(5, instance.score, dest);
  WInt(6, instance.scoreLevel, dest);
  WInt(7, instance.cost, dest);
  WInt(8, instance.stage, dest);
  WInt(9, instance.skinId, dest);
  WInt(10, instance.vip, dest);
  WInt(11, instance.head, dest);
  WInt(12, instance.frame, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.ArcadeRank Read(ElvoFen.ArcadeRank instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.ArcadeRank(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.uid = source.ReadInt32(); break;
   case 2: instance.rank = source.ReadInt32(); break;
   case 3: instance.area = source.ReadString(); break;
   case 4: instance.name = source.ReadString(); break;
   case 5: instance.score = source.ReadInt32(); break;
   case 6: instance.scoreLevel = source.ReadInt32(); break;
   case 7: instance.cost = source.ReadInt32(); break;
   case 8: instance.stage = source.ReadInt32(); break;
   case 9: instance.skinId = source.ReadInt32(); break;
   case 10: instance.vip = source.ReadInt32(); break;
   case 11: instance.head = source.ReadInt32(); break;
   case 12: instance.frame = source.ReadInt32(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// All three ints are written even when 0, so a reader cannot tell a zero from a value that was
 /// set.
 /// </summary>
 private static void Write(ElvoFen.CollectionAwardData instance, ProtoWriter dest)
 {
  WInt(1, instance.paramType, dest);
  WInt(2, instance.paramId, dest);
  WInt(3, instance.paramNum, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.CollectionAwardData Read(ElvoFen.CollectionAwardData instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.CollectionAwardData(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.paramType = source.ReadInt32(); break;
   case 2: instance.paramId = source.ReadInt32(); break;
   case 3: instance.paramNum = source.ReadInt32(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// Only id is known here. Any other field the server adds is kept as extension data and written
 /// back unchanged.
 /// </summary>
 private static void Write(ElvoFen.DungeonData instance, ProtoWriter dest)
 {
  WInt(1, instance.id, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.DungeonData Read(ElvoFen.DungeonData instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.DungeonData(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.id = source.ReadInt32(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// Both ints are always written.
 /// </summary>
 private static void Write(ElvoFen.Equip instance, ProtoWriter dest)
 {
  WInt(1, instance.id, dest);
  WInt(2, instance.level, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.Equip Read(ElvoFen.Equip instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.Equip(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.id = source.ReadInt32(); break;
   case 2: instance.level = source.ReadInt32(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// timeEnd is the one 64-bit field, at 13. Each entry of gift goes as its own sub-message at field
 /// 16, with null entries skipped. The six strings are optional.
 /// </summary>
 private static void Write(ElvoFen.Gift instance, ProtoWriter dest)
 {
  WInt(1, instance.id, dest);
  WStr(2, instance.cocospay, dest);
  WStr(3, instance.iap, dest);
  WStr(4, instance.iconId, dest);
  WStr(5, instance.info, dest);
  WInt(6, instance.inhome, dest);
  WInt(7, instance.limit, dest);
  WInt(8, instance.type, dest);
  WStr(9, instance.title, dest);
  WInt(10, instance.effects, dest);
  WInt(11, instance.mark_type, dest);
  WStr(12, instance.mark_text, dest);
  WLong(13, instance.timeEnd, dest);
  WInt(14, instance.price_0, dest);
  WInt(15, instance.price_1, dest);
  WList(16, instance.gift, Write, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.Gift Read(ElvoFen.Gift instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.Gift(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.id = source.ReadInt32(); break;
   case 2: instance.cocospay = source.ReadString(); break;
   case 3: instance.iap = source.ReadString(); break;
   case 4: instance.iconId = source.ReadString(); break;
   case 5: instance.info = source.ReadString(); break;
   case 6: instance.inhome = source.ReadInt32(); break;
   case 7: instance.limit = source.ReadInt32(); break;
   case 8: instance.type = source.ReadInt32(); break;
   case 9: instance.title = source.ReadString(); break;
   case 10: instance.effects = source.ReadInt32(); break;
   case 11: instance.mark_type = source.ReadInt32(); break;
   case 12: instance.mark_text = source.ReadString(); break;
   // Must stay ReadInt64 to match WLong on the write side.
   case 13: instance.timeEnd = source.ReadInt64(); break;
   case 14: instance.price_0 = source.ReadInt32(); break;
   case 15: instance.price_1 = source.ReadInt32(); break;
   // Repeated field-16 entries are appended to instance.gift, not swapped in.
   case 16: RList(instance.gift, Read, source); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// Fields 7–10 are the property lists that PVPHeroData.SetProperty sums. There, pro, item and
 /// headPro are divided by 10000 and strengthenPro is used as sent, so swapping their field numbers
 /// would change which scale a list gets.
 /// </summary>
 private static void Write(ElvoFen.Hero_Data instance, ProtoWriter dest)
 {
  WInt(1, instance.templateID, dest);
  WInt(2, instance.level, dest);
  WInt(3, instance.star, dest);
  WList(4, instance.skills, Write, dest);
  WList(5, instance.skills_passive, Write, dest);
  WList(6, instance.equips, Write, dest);
  WList(7, instance.pro, Write, dest);
  WList(8, instance.item, Write, dest);
  WList(9, instance.headPro, Write, dest);
  WList(10, instance.strengthenPro, Write, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.Hero_Data Read(ElvoFen.Hero_Data instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.Hero_Data(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.templateID = source.ReadInt32(); break;
   case 2: instance.level = source.ReadInt32(); break;
   case 3: instance.star = source.ReadInt32(); break;
   // Lists are appended to, so reading into a Hero_Data that already has entries adds to them.
   case 4: RList(instance.skills, Read, source); break;
   case 5: RList(instance.skills_passive, Read, source); break;
   case 6: RList(instance.equips, Read, source); break;
   case 7: RList(instance.pro, Read, source); break;
   case 8: RList(instance.item, Read, source); break;
   case 9: RList(instance.headPro, Read, source); break;
   case 10: RList(instance.strengthenPro, Read, source); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// Field 1 is named item like the type itself. All three ints are always written.
 /// </summary>
 private static void Write(ElvoFen.Item instance, ProtoWriter dest)
 {
  WInt(1, instance.item, dest);
  WInt(2, instance.type, dest);
  WInt(3, instance.number, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.Item Read(ElvoFen.Item instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.Item(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.item = source.ReadInt32(); break;
   case 2: instance.type = source.ReadInt32(); break;
   case 3: instance.number = source.ReadInt32(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// reward and time are strings and optional. isRead is written even when false.
 /// </summary>
 private static void Write(ElvoFen.Mail instance, ProtoWriter dest)
 {
  WInt(1, instance.mailId, dest);
  WStr(2, instance.title, dest);
  WStr(3, instance.content, dest);
  WStr(4, instance.reward, dest);
  WStr(5, instance.time, dest);
  WBool(6, instance.isRead, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.Mail Read(ElvoFen.Mail instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.Mail(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.mailId = source.ReadInt32(); break;
   case 2: instance.title = source.ReadString(); break;
   case 3: instance.content = source.ReadString(); break;
   case 4: instance.reward = source.ReadString(); break;
   case 5: instance.time = source.ReadString(); break;
   case 6: instance.isRead = source.ReadBoolean(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// Both flags and both ints are always written.
 /// </summary>
 private static void Write(ElvoFen.MonthCard instance, ProtoWriter dest)
 {
  WInt(1, instance.cardType, dest);
  WBool(2, instance.haveBuy, dest);
  WBool(3, instance.takeToday, dest);
  WInt(4, instance.days, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MonthCard Read(ElvoFen.MonthCard instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MonthCard(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.cardType = source.ReadInt32(); break;
   case 2: instance.haveBuy = source.ReadBoolean(); break;
   case 3: instance.takeToday = source.ReadBoolean(); break;
   case 4: instance.days = source.ReadInt32(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// result is an int here, while the Clear and Shift replies carry it as a bool.
 /// </summary>
 private static void Write(ElvoFen.MsgAccountBindRep instance, ProtoWriter dest)
 {
  WInt(1, instance.result, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgAccountBindRep Read(ElvoFen.MsgAccountBindRep instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgAccountBindRep(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.result = source.ReadInt32(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// The three strings are each optional on the wire.
 /// </summary>
 private static void Write(ElvoFen.MsgAccountBindReq instance, ProtoWriter dest)
 {
  WStr(1, instance.token, dest);
  WStr(2, instance.version, dest);
  WStr(3, instance.deviceid, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgAccountBindReq Read(ElvoFen.MsgAccountBindReq instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgAccountBindReq(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.token = source.ReadString(); break;
   case 2: instance.version = source.ReadString(); break;
   case 3: instance.deviceid = source.ReadString(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// result is an int and always written.
 /// </summary>
 private static void Write(ElvoFen.MsgAccountCheckRep instance, ProtoWriter dest)
 {
  WInt(1, instance.result, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgAccountCheckRep Read(ElvoFen.MsgAccountCheckRep instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgAccountCheckRep(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.result = source.ReadInt32(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// uid and level are written even when 0. The three strings are optional.
 /// </summary>
 private static void Write(ElvoFen.MsgAccountCheckReq instance, ProtoWriter dest)
 {
  WStr(1, instance.token, dest);
  WStr(2, instance.version, dest);
  WStr(3, instance.channel, dest);
  WInt(4, instance.uid, dest);
  WInt(5, instance.level, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgAccountCheckReq Read(ElvoFen.MsgAccountCheckReq instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgAccountCheckReq(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.token = source.ReadString(); break;
   case 2: instance.version = source.ReadString(); break;
   case 3: instance.channel = source.ReadString(); break;
   case 4: instance.uid = source.ReadInt32(); break;
   case 5: instance.level = source.ReadInt32(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// result is a bool here, written even when false.
 /// </summary>
 private static void Write(ElvoFen.MsgAccountClearRep instance, ProtoWriter dest)
 {
  WBool(1, instance.result, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgAccountClearRep Read(ElvoFen.MsgAccountClearRep instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgAccountClearRep(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.result = source.ReadBoolean(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// Same fields and numbers as the Bind request.
 /// </summary>
 private static void Write(ElvoFen.MsgAccountClearReq instance, ProtoWriter dest)
 {
  WStr(1, instance.token, dest);
  WStr(2, instance.version, dest);
  WStr(3, instance.deviceid, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgAccountClearReq Read(ElvoFen.MsgAccountClearReq instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgAccountClearReq(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.token = source.ReadString(); break;
   case 2: instance.version = source.ReadString(); break;
   case 3: instance.deviceid = source.ReadString(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// The eight ints are always written. url at field 2 is the only optional one.
 /// </summary>
 private static void Write(ElvoFen.MsgAccountOnOffRep instance, ProtoWriter dest)
 {
  WInt(1, instance.result, dest);
  WStr(2, instance.url, dest);
  WInt(3, instance.pvp, dest);
  WInt(4, instance.arcade, dest);
  WInt(5, instance.blood, dest);
  WInt(6, instance.lottery, dest);
  WInt(7, instance.clearLevel, dest);
  WInt(8, instance.adsOption, dest);
  WInt(9, instance.plunderDailyCountMax, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgAccountOnOffRep Read(ElvoFen.MsgAccountOnOffRep instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgAccountOnOffRep(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.result = source.ReadInt32(); break;
   case 2: instance.url = source.ReadString(); break;
   case 3: instance.pvp = source.ReadInt32(); break;
   case 4: instance.arcade = source.ReadInt32(); break;
   case 5: instance.blood = source.ReadInt32(); break;
   case 6: instance.lottery = source.ReadInt32(); break;
   case 7: instance.clearLevel = source.ReadInt32(); break;
   case 8: instance.adsOption = source.ReadInt32(); break;
   case 9: instance.plunderDailyCountMax = source.ReadInt32(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// Carries no token, unlike most requests. Both strings are optional.
 /// </summary>
 private static void Write(ElvoFen.MsgAccountOnOffReq instance, ProtoWriter dest)
 {
  WStr(1, instance.version, dest);
  WStr(2, instance.channel, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgAccountOnOffReq Read(ElvoFen.MsgAccountOnOffReq instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgAccountOnOffReq(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.version = source.ReadString(); break;
   case 2: instance.channel = source.ReadString(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// result is a bool here, written even when false.
 /// </summary>
 private static void Write(ElvoFen.MsgAccountShiftRep instance, ProtoWriter dest)
 {
  WBool(1, instance.result, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgAccountShiftRep Read(ElvoFen.MsgAccountShiftRep instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgAccountShiftRep(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.result = source.ReadBoolean(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// oldToken sits at field 3, after the current token and version.
 /// </summary>
 private static void Write(ElvoFen.MsgAccountShiftReq instance, ProtoWriter dest)
 {
  WStr(1, instance.token, dest);
  WStr(2, instance.version, dest);
  WStr(3, instance.oldToken, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgAccountShiftReq Read(ElvoFen.MsgAccountShiftReq instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgAccountShiftReq(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.token = source.ReadString(); break;
   case 2: instance.version = source.ReadString(); break;
   case 3: instance.oldToken = source.ReadString(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// Each activity is its own sub-message at field 1.
 /// </summary>
 private static void Write(ElvoFen.MsgActivityListRep instance, ProtoWriter dest)
 {
  WList(1, instance.activityList, Write, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgActivityListRep Read(ElvoFen.MsgActivityListRep instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgActivityListRep(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   // Activities are appended to the existing list.
   case 1: RList(instance.activityList, Read, source); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// language and payCountry are written even when 0.
 /// </summary>
 private static void Write(ElvoFen.MsgActivityListReq instance, ProtoWriter dest)
 {
  WStr(1, instance.token, dest);
  WStr(2, instance.version, dest);
  WStr(3, instance.channel, dest);
  WInt(4, instance.language, dest);
  WInt(5, instance.payCountry, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgActivityListReq Read(ElvoFen.MsgActivityListReq instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgActivityListReq(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.token = source.ReadString(); break;
   case 2: instance.version = source.ReadString(); break;
   case 3: instance.channel = source.ReadString(); break;
   case 4: instance.language = source.ReadInt32(); break;
   case 5: instance.payCountry = source.ReadInt32(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// result is always written, and order only when not null.
 /// </summary>
 private static void Write(ElvoFen.MsgAisiPayCheckRep instance, ProtoWriter dest)
 {
  WInt(1, instance.result, dest);
  WStr(2, instance.order, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgAisiPayCheckRep Read(ElvoFen.MsgAisiPayCheckRep instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgAisiPayCheckRep(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.result = source.ReadInt32(); break;
   case 2: instance.order = source.ReadString(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// All four fields are optional strings.
 /// </summary>
 private static void Write(ElvoFen.MsgAisiPayCheckReq instance, ProtoWriter dest)
 {
  WStr(1, instance.token, dest);
  WStr(2, instance.version, dest);
  WStr(3, instance.channel, dest);
  WStr(4, instance.order, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgAisiPayCheckReq Read(ElvoFen.MsgAisiPayCheckReq instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgAisiPayCheckReq(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.token = source.ReadString(); break;
   case 2: instance.version = source.ReadString(); break;
   case 3: instance.channel = source.ReadString(); break;
   case 4: instance.order = source.ReadString(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// order is the only field and is left out when null.
 /// </summary>
 private static void Write(ElvoFen.MsgAisiPayGetRep instance, ProtoWriter dest)
 {
  WStr(1, instance.order, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgAisiPayGetRep Read(ElvoFen.MsgAisiPayGetRep instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgAisiPayGetRep(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.order = source.ReadString(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// Same three optional strings as most requests.
 /// </summary>
 private static void Write(ElvoFen.MsgAisiPayGetReq instance, ProtoWriter dest)
 {
  WStr(1, instance.token, dest);
  WStr(2, instance.version, dest);
  WStr(3, instance.channel, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgAisiPayGetReq Read(ElvoFen.MsgAisiPayGetReq instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgAisiPayGetReq(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.token = source.ReadString(); break;
   case 2: instance.version = source.ReadString(); break;
   case 3: instance.channel = source.ReadString(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// result is always written.
 /// </summary>
 private static void Write(ElvoFen.MsgAndroidCodeRep instance, ProtoWriter dest)
 {
  WInt(1, instance.result, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgAndroidCodeRep Read(ElvoFen.MsgAndroidCodeRep instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgAndroidCodeRep(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.result = source.ReadInt32(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// Six strings, any of which may be absent on the wire.
 /// </summary>
 private static void Write(ElvoFen.MsgAndroidCodeReq instance, ProtoWriter dest)
 {
  WStr(1, instance.token, dest);
  WStr(2, instance.version, dest);
  WStr(3, instance.channel, dest);
  WStr(4, instance.md5, dest);
  WStr(5, instance.packageName, dest);
  WStr(6, instance.sign, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgAndroidCodeReq Read(ElvoFen.MsgAndroidCodeReq instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgAndroidCodeReq(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.token = source.ReadString(); break;
   case 2: instance.version = source.ReadString(); break;
   case 3: instance.channel = source.ReadString(); break;
   case 4: instance.md5 = source.ReadString(); break;
   case 5: instance.packageName = source.ReadString(); break;
   case 6: instance.sign = source.ReadString(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// Each award is its own sub-message at field 1.
 /// </summary>
 private static void Write(ElvoFen.MsgArcadeAwardRep instance, ProtoWriter dest)
 {
  WList(1, instance.ary, Write, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgArcadeAwardRep Read(ElvoFen.MsgArcadeAwardRep instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgArcadeAwardRep(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: RList(instance.ary, Read, source); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 private static void Write(ElvoFen.MsgArcadeAwardReq instance, ProtoWriter dest)
 {
  WStr(1, instance.token, dest);
  WStr(2, instance.version, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgArcadeAwardReq Read(ElvoFen.MsgArcadeAwardReq instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgArcadeAwardReq(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.token = source.ReadString(); break;
   case 2: instance.version = source.ReadString(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// rankList entries are sub-messages at field 1. self is a single sub-message at field 2 and is
 /// left out when null.
 /// </summary>
 private static void Write(ElvoFen.MsgArcadeRankRep instance, ProtoWriter dest)
 {
  WList(1, instance.rankList, Write, dest);
  WSub(2, instance.self, Write, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgArcadeRankRep Read(ElvoFen.MsgArcadeRankRep instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgArcadeRankRep(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: RList(instance.rankList, Read, source); break;
   // A repeated field 2 merges into the self already read.
   case 2: instance.self = RSub(instance.self, Read, source); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// vip is always written. The three strings are optional.
 /// </summary>
 private static void Write(ElvoFen.MsgArcadeRankReq instance, ProtoWriter dest)
 {
  WStr(1, instance.token, dest);
  WStr(2, instance.version, dest);
  WInt(3, instance.vip, dest);
  WStr(4, instance.name, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgArcadeRankReq Read(ElvoFen.MsgArcadeRankReq instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgArcadeRankReq(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.token = source.ReadString(); break;
   case 2: instance.version = source.ReadString(); break;
   case 3: instance.vip = source.ReadInt32(); break;
   case 4: instance.name = source.ReadString(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// result is always written.
 /// </summary>
 private static void Write(ElvoFen.MsgArcadeUpdateRep instance, ProtoWriter dest)
 {
  WInt(1, instance.result, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgArcadeUpdateRep Read(ElvoFen.MsgArcadeUpdateRep instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgArcadeUpdateRep(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.result = source.ReadInt32(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// skinId and scoreLevel sit at 10 and 11 here, but at 9 and 6 in ArcadeRank. Field numbers belong
 /// to each message and are not shared.
 /// </summary>
 private static void Write(ElvoFen.MsgArcadeUpdateReq instance, ProtoWriter dest)
 {
  WStr(1, instance.token, dest);
  WStr(2, instance.version, dest);
  WStr(3, instance.name, dest);
  WInt(4, instance.vip, dest);
  WInt(5, instance.head, dest);
  WInt(6, instance.frame, dest);
  WInt(7, instance.score, dest);
  WInt(8, instance.reviveCount, dest);
  WInt(9, instance.dungeon, dest);
  WInt(10, instance.skinId, dest);
  WInt(11, instance.scoreLevel, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgArcadeUpdateReq Read(ElvoFen.MsgArcadeUpdateReq instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgArcadeUpdateReq(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.token = source.ReadString(); break;
   case 2: instance.version = source.ReadString(); break;
   case 3: instance.name = source.ReadString(); break;
   case 4: instance.vip = source.ReadInt32(); break;
   case 5: instance.head = source.ReadInt32(); break;
   case 6: instance.frame = source.ReadInt32(); break;
   case 7: instance.score = source.ReadInt32(); break;
   case 8: instance.reviveCount = source.ReadInt32(); break;
   case 9: instance.dungeon = source.ReadInt32(); break;
   case 10: instance.skinId = source.ReadInt32(); break;
   case 11: instance.scoreLevel = source.ReadInt32(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// cardInfo is left out when null.
 /// </summary>
 private static void Write(ElvoFen.MsgBuyMonthCardRep instance, ProtoWriter dest)
 {
  WSub(1, instance.cardInfo, Write, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgBuyMonthCardRep Read(ElvoFen.MsgBuyMonthCardRep instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgBuyMonthCardRep(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   // A repeated field 1 merges into the same cardInfo.
   case 1: instance.cardInfo = RSub(instance.cardInfo, Read, source); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// type is written even when 0.
 /// </summary>
 private static void Write(ElvoFen.MsgBuyMonthCardReq instance, ProtoWriter dest)
 {
  WStr(1, instance.token, dest);
  WStr(2, instance.version, dest);
  WInt(3, instance.type, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgBuyMonthCardReq Read(ElvoFen.MsgBuyMonthCardReq instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgBuyMonthCardReq(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.token = source.ReadString(); break;
   case 2: instance.version = source.ReadString(); break;
   case 3: instance.type = source.ReadInt32(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// refreshed is an int, always written.
 /// </summary>
 private static void Write(ElvoFen.MsgCardRep instance, ProtoWriter dest)
 {
  WInt(1, instance.refreshed, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgCardRep Read(ElvoFen.MsgCardRep instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgCardRep(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.refreshed = source.ReadInt32(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// uid is written even when 0.
 /// </summary>
 private static void Write(ElvoFen.MsgCardReq instance, ProtoWriter dest)
 {
  WStr(1, instance.token, dest);
  WStr(2, instance.version, dest);
  WInt(3, instance.uid, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgCardReq Read(ElvoFen.MsgCardReq instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgCardReq(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.token = source.ReadString(); break;
   case 2: instance.version = source.ReadString(); break;
   case 3: instance.uid = source.ReadInt32(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// No known fields, so Write only replays what Read kept.
 /// </summary>
 private static void Write(ElvoFen.MsgContactRep instance, ProtoWriter dest)
 {
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgContactRep Read(ElvoFen.MsgContactRep instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgContactRep(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   // Every field is unknown here and kept as extension data.
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// type at field 8 is always written. The other eight fields are optional strings.
 /// </summary>
 private static void Write(ElvoFen.MsgContactReq instance, ProtoWriter dest)
 {
  WStr(1, instance.token, dest);
  WStr(2, instance.version, dest);
  WStr(3, instance.channel, dest);
  WStr(4, instance.device, dest);
  WStr(5, instance.OSName, dest);
  WStr(6, instance.OSVersion, dest);
  WStr(7, instance.resolution, dest);
  WInt(8, instance.type, dest);
  WStr(9, instance.question, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgContactReq Read(ElvoFen.MsgContactReq instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgContactReq(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.token = source.ReadString(); break;
   case 2: instance.version = source.ReadString(); break;
   case 3: instance.channel = source.ReadString(); break;
   case 4: instance.device = source.ReadString(); break;
   case 5: instance.OSName = source.ReadString(); break;
   case 6: instance.OSVersion = source.ReadString(); break;
   case 7: instance.resolution = source.ReadString(); break;
   case 8: instance.type = source.ReadInt32(); break;
   case 9: instance.question = source.ReadString(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// No known fields, so Write only replays what Read kept.
 /// </summary>
 private static void Write(ElvoFen.MsgDrawActivityRep instance, ProtoWriter dest)
 {
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgDrawActivityRep Read(ElvoFen.MsgDrawActivityRep instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgDrawActivityRep(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   // Every field is unknown here and kept as extension data.
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// activityId is written even when 0.
 /// </summary>
 private static void Write(ElvoFen.MsgDrawActivityReq instance, ProtoWriter dest)
 {
  WStr(1, instance.token, dest);
  WStr(2, instance.version, dest);
  WInt(3, instance.activityId, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgDrawActivityReq Read(ElvoFen.MsgDrawActivityReq instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgDrawActivityReq(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.token = source.ReadString(); break;
   case 2: instance.version = source.ReadString(); break;
   case 3: instance.activityId = source.ReadInt32(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }



 /// <summary>
 /// list entries are sub-messages at field 1, and self is an int at field 2.
 /// </summary>
 private static void Write(ElvoFen.MsgEndFightRep instance, ProtoWriter dest)
 {
  WList(1, instance.list, Write, dest);
  WInt(2, instance.self, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgEndFightRep Read(ElvoFen.MsgEndFightRep instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgEndFightRep(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: RList(instance.list, Read, source); break;
   case 2: instance.self = source.ReadInt32(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// res is written even when 0.
 /// </summary>
 private static void Write(ElvoFen.MsgEndFightReq instance, ProtoWriter dest)
 {
  WStr(1, instance.token, dest);
  WStr(2, instance.version, dest);
  WInt(3, instance.res, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgEndFightReq Read(ElvoFen.MsgEndFightReq instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgEndFightReq(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.token = source.ReadString(); break;
   case 2: instance.version = source.ReadString(); break;
   case 3: instance.res = source.ReadInt32(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// code and type are always written. str and url are left out when null.
 /// </summary>
 private static void Write(ElvoFen.MsgErrorCodeRep instance, ProtoWriter dest)
 {
  WInt(1, instance.code, dest);
  WStr(2, instance.str, dest);
  WInt(3, instance.type, dest);
  WStr(4, instance.url, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgErrorCodeRep Read(ElvoFen.MsgErrorCodeRep instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgErrorCodeRep(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.code = source.ReadInt32(); break;
   case 2: instance.str = source.ReadString(); break;
   case 3: instance.type = source.ReadInt32(); break;
   case 4: instance.url = source.ReadString(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// result is always written.
 /// </summary>
 private static void Write(ElvoFen.MsgGMRep instance, ProtoWriter dest)
 {
  WInt(1, instance.result, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgGMRep Read(ElvoFen.MsgGMRep instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgGMRep(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.result = source.ReadInt32(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// Three optional strings.
 /// </summary>
 private static void Write(ElvoFen.MsgGMReq instance, ProtoWriter dest)
 {
  WStr(1, instance.token, dest);
  WStr(2, instance.version, dest);
  WStr(3, instance.channel, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgGMReq Read(ElvoFen.MsgGMReq instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgGMReq(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.token = source.ReadString(); break;
   case 2: instance.version = source.ReadString(); break;
   case 3: instance.channel = source.ReadString(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// Each card is its own sub-message at field 1.
 /// </summary>
 private static void Write(ElvoFen.MsgGetMonthCardsRep instance, ProtoWriter dest)
 {
  WList(1, instance.cards, Write, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgGetMonthCardsRep Read(ElvoFen.MsgGetMonthCardsRep instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgGetMonthCardsRep(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: RList(instance.cards, Read, source); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// Token and version only.
 /// </summary>
 private static void Write(ElvoFen.MsgGetMonthCardsReq instance, ProtoWriter dest)
 {
  WStr(1, instance.token, dest);
  WStr(2, instance.version, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgGetMonthCardsReq Read(ElvoFen.MsgGetMonthCardsReq instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgGetMonthCardsReq(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.token = source.ReadString(); break;
   case 2: instance.version = source.ReadString(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// Two lists, at 1 and 4, around self as an int and name as an optional string.
 /// </summary>
 private static void Write(ElvoFen.MsgGetPVPListRep instance, ProtoWriter dest)
 {
  WList(1, instance.list, Write, dest);
  WInt(2, instance.self, dest);
  WStr(3, instance.name, dest);
  WList(4, instance.pars, Write, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgGetPVPListRep Read(ElvoFen.MsgGetPVPListRep instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgGetPVPListRep(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: RList(instance.list, Read, source); break;
   case 2: instance.self = source.ReadInt32(); break;
   case 3: instance.name = source.ReadString(); break;
   case 4: RList(instance.pars, Read, source); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// The player's own data and general data go as sub-messages at 8 and 9 and are left out when
 /// null. treasureList is written unpacked at 11.
 /// </summary>
 private static void Write(ElvoFen.MsgGetPVPListReq instance, ProtoWriter dest)
 {
  WStr(1, instance.token, dest);
  WStr(2, instance.version, dest);
  WStr(3, instance.name, dest);
  WInt(4, instance.fightPower, dest);
  WInt(5, instance.vip, dest);
  WInt(6, instance.head, dest);
  WInt(7, instance.frame, dest);
  WSub(8, instance.selfData, Write, dest);
  WSub(9, instance.generalData, Write, dest);
  WInt(10, instance.fashion, dest);
  WInts(11, instance.treasureList, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgGetPVPListReq Read(ElvoFen.MsgGetPVPListReq instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgGetPVPListReq(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.token = source.ReadString(); break;
   case 2: instance.version = source.ReadString(); break;
   case 3: instance.name = source.ReadString(); break;
   case 4: instance.fightPower = source.ReadInt32(); break;
   case 5: instance.vip = source.ReadInt32(); break;
   case 6: instance.head = source.ReadInt32(); break;
   case 7: instance.frame = source.ReadInt32(); break;
   case 8: instance.selfData = RSub(instance.selfData, Read, source); break;
   case 9: instance.generalData = RSub(instance.generalData, Read, source); break;
   case 10: instance.fashion = source.ReadInt32(); break;
   // Accepts treasureList both packed and unpacked.
   case 11: RInts(instance.treasureList, source); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// Each gift is its own sub-message at field 1.
 /// </summary>
 private static void Write(ElvoFen.MsgGiftListRep instance, ProtoWriter dest)
 {
  WList(1, instance.giftList, Write, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgGiftListRep Read(ElvoFen.MsgGiftListRep instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgGiftListRep(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: RList(instance.giftList, Read, source); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// language and payCountry are written even when 0.
 /// </summary>
 private static void Write(ElvoFen.MsgGiftListReq instance, ProtoWriter dest)
 {
  WStr(1, instance.token, dest);
  WStr(2, instance.version, dest);
  WStr(3, instance.channel, dest);
  WInt(4, instance.language, dest);
  WInt(5, instance.payCountry, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgGiftListReq Read(ElvoFen.MsgGiftListReq instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgGiftListReq(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.token = source.ReadString(); break;
   case 2: instance.version = source.ReadString(); break;
   case 3: instance.channel = source.ReadString(); break;
   case 4: instance.language = source.ReadInt32(); break;
   case 5: instance.payCountry = source.ReadInt32(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// Both ints are always written.
 /// </summary>
 private static void Write(ElvoFen.MsgInfoDownloadCheckRep instance, ProtoWriter dest)
 {
  WInt(1, instance.result, dest);
  WInt(2, instance.infoDownloadCount, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgInfoDownloadCheckRep Read(ElvoFen.MsgInfoDownloadCheckRep instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgInfoDownloadCheckRep(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.result = source.ReadInt32(); break;
   case 2: instance.infoDownloadCount = source.ReadInt32(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// level and vip are written even when 0.
 /// </summary>
 private static void Write(ElvoFen.MsgInfoDownloadCheckReq instance, ProtoWriter dest)
 {
  WStr(1, instance.token, dest);
  WStr(2, instance.version, dest);
  WStr(3, instance.deviceid, dest);
  WInt(4, instance.level, dest);
  WInt(5, instance.vip, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgInfoDownloadCheckReq Read(ElvoFen.MsgInfoDownloadCheckReq instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgInfoDownloadCheckReq(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.token = source.ReadString(); break;
   case 2: instance.version = source.ReadString(); break;
   case 3: instance.deviceid = source.ReadString(); break;
   case 4: instance.level = source.ReadInt32(); break;
   case 5: instance.vip = source.ReadInt32(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// Six value lists at fields 3–8, each element a sub-message.
 /// </summary>
 private static void Write(ElvoFen.MsgInfoGetRep instance, ProtoWriter dest)
 {
  WInt(1, instance.result, dest);
  WStr(2, instance.url, dest);
  WList(3, instance.arrayInfo, Write, dest);
  WList(4, instance.boolAryInfo, Write, dest);
  WList(5, instance.strAryInfo, Write, dest);
  WList(6, instance.intInfo, Write, dest);
  WList(7, instance.boolInfo, Write, dest);
  WList(8, instance.stringInfo, Write, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgInfoGetRep Read(ElvoFen.MsgInfoGetRep instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgInfoGetRep(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.result = source.ReadInt32(); break;
   case 2: instance.url = source.ReadString(); break;
   case 3: RList(instance.arrayInfo, Read, source); break;
   case 4: RList(instance.boolAryInfo, Read, source); break;
   case 5: RList(instance.strAryInfo, Read, source); break;
   case 6: RList(instance.intInfo, Read, source); break;
   case 7: RList(instance.boolInfo, Read, source); break;
   case 8: RList(instance.stringInfo, Read, source); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 private static void Write(ElvoFen.MsgInfoGetReq instance, ProtoWriter dest)
 {
  WStr(1, instance.token, dest);
  WStr(2, instance.version, dest);
  WStr(3, instance.deviceid, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgInfoGetReq Read(ElvoFen.MsgInfoGetReq instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgInfoGetReq(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.token = source.ReadString(); break;
   case 2: instance.version = source.ReadString(); break;
   case 3: instance.deviceid = source.ReadString(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// No known fields, so Write only replays what Read kept.
 /// </summary>
 private static void Write(ElvoFen.MsgInfoUpdateRep instance, ProtoWriter dest)
 {
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgInfoUpdateRep Read(ElvoFen.MsgInfoUpdateRep instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgInfoUpdateRep(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// The same six lists sit at 4–9 here, one higher than in MsgInfoGetRep, because deviceid takes
 /// field 3.
 /// </summary>
 private static void Write(ElvoFen.MsgInfoUpdateReq instance, ProtoWriter dest)
 {
  WStr(1, instance.token, dest);
  WStr(2, instance.version, dest);
  WStr(3, instance.deviceid, dest);
  WList(4, instance.arrayInfo, Write, dest);
  WList(5, instance.boolAryInfo, Write, dest);
  WList(6, instance.strAryInfo, Write, dest);
  WList(7, instance.intInfo, Write, dest);
  WList(8, instance.boolInfo, Write, dest);
  WList(9, instance.stringInfo, Write, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgInfoUpdateReq Read(ElvoFen.MsgInfoUpdateReq instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgInfoUpdateReq(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.token = source.ReadString(); break;
   case 2: instance.version = source.ReadString(); break;
   case 3: instance.deviceid = source.ReadString(); break;
   case 4: RList(instance.arrayInfo, Read, source); break;
   case 5: RList(instance.boolAryInfo, Read, source); break;
   case 6: RList(instance.strAryInfo, Read, source); break;
   case 7: RList(instance.intInfo, Read, source); break;
   case 8: RList(instance.boolInfo, Read, source); break;
   case 9: RList(instance.stringInfo, Read, source); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// result is always written.
 /// </summary>
 private static void Write(ElvoFen.MsgInfoUploadCheckRep instance, ProtoWriter dest)
 {
  WInt(1, instance.result, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgInfoUploadCheckRep Read(ElvoFen.MsgInfoUploadCheckRep instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgInfoUploadCheckRep(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.result = source.ReadInt32(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// level and vip are written even when 0.
 /// </summary>
 private static void Write(ElvoFen.MsgInfoUploadCheckReq instance, ProtoWriter dest)
 {
  WStr(1, instance.token, dest);
  WStr(2, instance.version, dest);
  WStr(3, instance.deviceid, dest);
  WInt(4, instance.level, dest);
  WInt(5, instance.vip, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgInfoUploadCheckReq Read(ElvoFen.MsgInfoUploadCheckReq instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgInfoUploadCheckReq(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.token = source.ReadString(); break;
   case 2: instance.version = source.ReadString(); break;
   case 3: instance.deviceid = source.ReadString(); break;
   case 4: instance.level = source.ReadInt32(); break;
   case 5: instance.vip = source.ReadInt32(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// Each mail is its own sub-message at field 1.
 /// </summary>
 private static void Write(ElvoFen.MsgMailListRep instance, ProtoWriter dest)
 {
  WList(1, instance.mailList, Write, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgMailListRep Read(ElvoFen.MsgMailListRep instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgMailListRep(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: RList(instance.mailList, Read, source); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// uid, language and payCountry are written even when 0.
 /// </summary>
 private static void Write(ElvoFen.MsgMailListReq instance, ProtoWriter dest)
 {
  WStr(1, instance.token, dest);
  WStr(2, instance.version, dest);
  WStr(3, instance.channel, dest);
  WInt(4, instance.uid, dest);
  WInt(5, instance.language, dest);
  WInt(6, instance.payCountry, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgMailListReq Read(ElvoFen.MsgMailListReq instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgMailListReq(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.token = source.ReadString(); break;
   case 2: instance.version = source.ReadString(); break;
   case 3: instance.channel = source.ReadString(); break;
   case 4: instance.uid = source.ReadInt32(); break;
   case 5: instance.language = source.ReadInt32(); break;
   case 6: instance.payCountry = source.ReadInt32(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// config is one optional string.
 /// </summary>
 private static void Write(ElvoFen.MsgMonitorConfigRep instance, ProtoWriter dest)
 {
  WStr(1, instance.config, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgMonitorConfigRep Read(ElvoFen.MsgMonitorConfigRep instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgMonitorConfigRep(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.config = source.ReadString(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// notices and time are both optional strings.
 /// </summary>
 private static void Write(ElvoFen.MsgNoticesRep instance, ProtoWriter dest)
 {
  WStr(1, instance.notices, dest);
  WStr(2, instance.time, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgNoticesRep Read(ElvoFen.MsgNoticesRep instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgNoticesRep(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.notices = source.ReadString(); break;
   case 2: instance.time = source.ReadString(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// No token, only version and channel.
 /// </summary>
 private static void Write(ElvoFen.MsgNoticesReq instance, ProtoWriter dest)
 {
  WStr(1, instance.version, dest);
  WStr(2, instance.channel, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgNoticesReq Read(ElvoFen.MsgNoticesReq instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgNoticesReq(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.version = source.ReadString(); break;
   case 2: instance.channel = source.ReadString(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// payCode is left out when null.
 /// </summary>
 private static void Write(ElvoFen.MsgPayAppleRep instance, ProtoWriter dest)
 {
  WInt(1, instance.result, dest);
  WStr(2, instance.payCode, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgPayAppleRep Read(ElvoFen.MsgPayAppleRep instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgPayAppleRep(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.result = source.ReadInt32(); break;
   case 2: instance.payCode = source.ReadString(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// The receipt goes as the optional string code.
 /// </summary>
 private static void Write(ElvoFen.MsgPayAppleReq instance, ProtoWriter dest)
 {
  WStr(1, instance.token, dest);
  WStr(2, instance.version, dest);
  WStr(3, instance.code, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgPayAppleReq Read(ElvoFen.MsgPayAppleReq instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgPayAppleReq(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.token = source.ReadString(); break;
   case 2: instance.version = source.ReadString(); break;
   case 3: instance.code = source.ReadString(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// result is always written.
 /// </summary>
 private static void Write(ElvoFen.MsgPayLogRep instance, ProtoWriter dest)
 {
  WInt(1, instance.result, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgPayLogRep Read(ElvoFen.MsgPayLogRep instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgPayLogRep(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.result = source.ReadInt32(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// money is an int here, while MsgPayRecordReq sends it as a float.
 /// </summary>
 private static void Write(ElvoFen.MsgPayLogReq instance, ProtoWriter dest)
 {
  WStr(1, instance.token, dest);
  WStr(2, instance.version, dest);
  WStr(3, instance.channel, dest);
  WInt(4, instance.money, dest);
  WStr(5, instance.name, dest);
  WStr(6, instance.md5, dest);
  WInt(7, instance.vip, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgPayLogReq Read(ElvoFen.MsgPayLogReq instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgPayLogReq(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.token = source.ReadString(); break;
   case 2: instance.version = source.ReadString(); break;
   case 3: instance.channel = source.ReadString(); break;
   case 4: instance.money = source.ReadInt32(); break;
   case 5: instance.name = source.ReadString(); break;
   case 6: instance.md5 = source.ReadString(); break;
   case 7: instance.vip = source.ReadInt32(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// No known fields, so Write only replays what Read kept.
 /// </summary>
 private static void Write(ElvoFen.MsgPayRecordRep instance, ProtoWriter dest)
 {
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgPayRecordRep Read(ElvoFen.MsgPayRecordRep instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgPayRecordRep(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// money at field 8 is a float sent as Fixed32, always four bytes. vip is written even when 0.
 /// </summary>
 private static void Write(ElvoFen.MsgPayRecordReq instance, ProtoWriter dest)
 {
  WStr(1, instance.token, dest);
  WStr(2, instance.version, dest);
  WStr(3, instance.channel, dest);
  WStr(4, instance.payType, dest);
  WStr(5, instance.orderId, dest);
  WStr(6, instance.goodsId, dest);
  WStr(7, instance.name, dest);
  WFloat(8, instance.money, dest);
  WInt(9, instance.vip, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgPayRecordReq Read(ElvoFen.MsgPayRecordReq instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgPayRecordReq(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.token = source.ReadString(); break;
   case 2: instance.version = source.ReadString(); break;
   case 3: instance.channel = source.ReadString(); break;
   case 4: instance.payType = source.ReadString(); break;
   case 5: instance.orderId = source.ReadString(); break;
   case 6: instance.goodsId = source.ReadString(); break;
   case 7: instance.name = source.ReadString(); break;
   // Pairs with WFloat on the write side.
   case 8: instance.money = source.ReadSingle(); break;
   case 9: instance.vip = source.ReadInt32(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// result is always written.
 /// </summary>
 private static void Write(ElvoFen.MsgPlunderEndRep instance, ProtoWriter dest)
 {
  WInt(1, instance.result, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgPlunderEndRep Read(ElvoFen.MsgPlunderEndRep instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgPlunderEndRep(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.result = source.ReadInt32(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// dungeonIdList is written unpacked at 5, and targetUid at 6 even when 0.
 /// </summary>
 private static void Write(ElvoFen.MsgPlunderEndReq instance, ProtoWriter dest)
 {
  WStr(1, instance.token, dest);
  WStr(2, instance.version, dest);
  WStr(3, instance.channel, dest);
  WInt(4, instance.res, dest);
  WInts(5, instance.dungeonIdList, dest);
  WInt(6, instance.targetUid, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgPlunderEndReq Read(ElvoFen.MsgPlunderEndReq instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgPlunderEndReq(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.token = source.ReadString(); break;
   case 2: instance.version = source.ReadString(); break;
   case 3: instance.channel = source.ReadString(); break;
   case 4: instance.res = source.ReadInt32(); break;
   // Accepts dungeonIdList both packed and unpacked.
   case 5: RInts(instance.dungeonIdList, source); break;
   case 6: instance.targetUid = source.ReadInt32(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// enemyList at 2 and pars at 3 are sub-message lists.
 /// </summary>
 private static void Write(ElvoFen.MsgPlunderEnemyListRep instance, ProtoWriter dest)
 {
  WInt(1, instance.result, dest);
  WList(2, instance.enemyList, Write, dest);
  WList(3, instance.pars, Write, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgPlunderEnemyListRep Read(ElvoFen.MsgPlunderEnemyListRep instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgPlunderEnemyListRep(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.result = source.ReadInt32(); break;
   case 2: RList(instance.enemyList, Read, source); break;
   case 3: RList(instance.pars, Read, source); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 private static void Write(ElvoFen.MsgPlunderEnemyListReq instance, ProtoWriter dest)
 {
  WStr(1, instance.token, dest);
  WStr(2, instance.version, dest);
  WStr(3, instance.channel, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgPlunderEnemyListReq Read(ElvoFen.MsgPlunderEnemyListReq instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgPlunderEnemyListReq(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.token = source.ReadString(); break;
   case 2: instance.version = source.ReadString(); break;
   case 3: instance.channel = source.ReadString(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// matchList at 2 and pars at 4 sit around area as an optional string.
 /// </summary>
 private static void Write(ElvoFen.MsgPlunderMatchListRep instance, ProtoWriter dest)
 {
  WInt(1, instance.result, dest);
  WList(2, instance.matchList, Write, dest);
  WStr(3, instance.area, dest);
  WList(4, instance.pars, Write, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgPlunderMatchListRep Read(ElvoFen.MsgPlunderMatchListRep instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgPlunderMatchListRep(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.result = source.ReadInt32(); break;
   case 2: RList(instance.matchList, Read, source); break;
   case 3: instance.area = source.ReadString(); break;
   case 4: RList(instance.pars, Read, source); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// selfData at field 4 is left out when null.
 /// </summary>
 private static void Write(ElvoFen.MsgPlunderMatchListReq instance, ProtoWriter dest)
 {
  WStr(1, instance.token, dest);
  WStr(2, instance.version, dest);
  WStr(3, instance.channel, dest);
  WSub(4, instance.selfData, Write, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgPlunderMatchListReq Read(ElvoFen.MsgPlunderMatchListReq instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgPlunderMatchListReq(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.token = source.ReadString(); break;
   case 2: instance.version = source.ReadString(); break;
   case 3: instance.channel = source.ReadString(); break;
   case 4: instance.selfData = RSub(instance.selfData, Read, source); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// dataList entries are sub-messages at field 2.
 /// </summary>
 private static void Write(ElvoFen.MsgPlunderRecordRep instance, ProtoWriter dest)
 {
  WInt(1, instance.result, dest);
  WList(2, instance.dataList, Write, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }

 /// <summary>
 /// Three optional strings.
 /// </summary>
 private static void Write(ElvoFen.MsgPlunderRecordReq instance, ProtoWriter dest)
 {
  WStr(1, instance.token, dest);
  WStr(2, instance.version, dest);
  WStr(3, instance.channel, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgPlunderRecordReq Read(ElvoFen.MsgPlunderRecordReq instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgPlunderRecordReq(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.token = source.ReadString(); break;
   case 2: instance.version = source.ReadString(); break;
   case 3: instance.channel = source.ReadString(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// hero and generalHero are sub-messages, left out when null. treasureList and dungeonIdList are
 /// written unpacked.
 /// </summary>
 private static void Write(ElvoFen.MsgPlunderStartRep instance, ProtoWriter dest)
 {
  WInt(1, instance.result, dest);
  WInt(2, instance.underAtkCount, dest);
  WSub(3, instance.hero, Write, dest);
  WSub(4, instance.generalHero, Write, dest);
  WInts(5, instance.treasureList, dest);
  WInts(6, instance.dungeonIdList, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgPlunderStartRep Read(ElvoFen.MsgPlunderStartRep instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgPlunderStartRep(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.result = source.ReadInt32(); break;
   case 2: instance.underAtkCount = source.ReadInt32(); break;
   // Repeated fields 3 and 4 merge into the hero objects already read.
   case 3: instance.hero = RSub(instance.hero, Read, source); break;
   case 4: instance.generalHero = RSub(instance.generalHero, Read, source); break;
   case 5: RInts(instance.treasureList, source); break;
   case 6: RInts(instance.dungeonIdList, source); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// other_guid is written even when 0.
 /// </summary>
 private static void Write(ElvoFen.MsgPlunderStartReq instance, ProtoWriter dest)
 {
  WStr(1, instance.token, dest);
  WStr(2, instance.version, dest);
  WStr(3, instance.channel, dest);
  WInt(4, instance.other_guid, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgPlunderStartReq Read(ElvoFen.MsgPlunderStartReq instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgPlunderStartReq(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.token = source.ReadString(); break;
   case 2: instance.version = source.ReadString(); break;
   case 3: instance.channel = source.ReadString(); break;
   case 4: instance.other_guid = source.ReadInt32(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// rank at field 5 is a single sub-message, left out when null.
 /// </summary>
 private static void Write(ElvoFen.MsgRankListRep instance, ProtoWriter dest)
 {
  WInt(1, instance.type, dest);
  WStr(2, instance.name, dest);
  WList(3, instance.rankList, Write, dest);
  WInt(4, instance.number, dest);
  WSub(5, instance.rank, Write, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgRankListRep Read(ElvoFen.MsgRankListRep instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgRankListRep(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.type = source.ReadInt32(); break;
   case 2: instance.name = source.ReadString(); break;
   case 3: RList(instance.rankList, Read, source); break;
   case 4: instance.number = source.ReadInt32(); break;
   case 5: instance.rank = RSub(instance.rank, Read, source); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// Fifteen fields. The twelve ints are always written, and equips is a sub-message list at 15.
 /// </summary>
 private static void Write(ElvoFen.MsgRankListReq instance, ProtoWriter dest)
 {
  WStr(1, instance.token, dest);
  WStr(2, instance.version, dest);
  WInt(3, instance.uid, dest);
  WInt(4, instance.type, dest);
  WStr(5, instance.username, dest);
  WInt(6, instance.fight, dest);
  WInt(7, instance.star, dest);
  WInt(8, instance.stage, dest);
  WInt(9, instance.weaponFight, dest);
  WInt(10, instance.score, dest);
  WInt(11, instance.level, dest);
  WInt(12, instance.frame, dest);
  WInt(13, instance.head, dest);
  WInt(14, instance.vip, dest);
  WList(15, instance.equips, Write, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgRankListReq Read(ElvoFen.MsgRankListReq instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgRankListReq(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.token = source.ReadString(); break;
   case 2: instance.version = source.ReadString(); break;
   case 3: instance.uid = source.ReadInt32(); break;
   case 4: instance.type = source.ReadInt32(); break;
   case 5: instance.username = source.ReadString(); break;
   case 6: instance.fight = source.ReadInt32(); break;
   case 7: instance.star = source.ReadInt32(); break;
   case 8: instance.stage = source.ReadInt32(); break;
   case 9: instance.weaponFight = source.ReadInt32(); break;
   case 10: instance.score = source.ReadInt32(); break;
   case 11: instance.level = source.ReadInt32(); break;
   case 12: instance.frame = source.ReadInt32(); break;
   case 13: instance.head = source.ReadInt32(); break;
   case 14: instance.vip = source.ReadInt32(); break;
   case 15: RList(instance.equips, Read, source); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// delMail is written even when false, and reward is optional.
 /// </summary>
 private static void Write(ElvoFen.MsgReadMailRep instance, ProtoWriter dest)
 {
  WInt(1, instance.mailId, dest);
  WStr(2, instance.reward, dest);
  WBool(3, instance.delMail, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgReadMailRep Read(ElvoFen.MsgReadMailRep instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgReadMailRep(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.mailId = source.ReadInt32(); break;
   case 2: instance.reward = source.ReadString(); break;
   case 3: instance.delMail = source.ReadBoolean(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// mailId and uid are written even when 0.
 /// </summary>
 private static void Write(ElvoFen.MsgReadMailReq instance, ProtoWriter dest)
 {
  WStr(1, instance.token, dest);
  WStr(2, instance.version, dest);
  WInt(3, instance.mailId, dest);
  WInt(4, instance.uid, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgReadMailReq Read(ElvoFen.MsgReadMailReq instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgReadMailReq(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.token = source.ReadString(); break;
   case 2: instance.version = source.ReadString(); break;
   case 3: instance.mailId = source.ReadInt32(); break;
   case 4: instance.uid = source.ReadInt32(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// shopList is one string, not a repeated field.
 /// </summary>
 private static void Write(ElvoFen.MsgShopRep instance, ProtoWriter dest)
 {
  WInt(1, instance.type, dest);
  WStr(2, instance.shopList, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgShopRep Read(ElvoFen.MsgShopRep instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgShopRep(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.type = source.ReadInt32(); break;
   case 2: instance.shopList = source.ReadString(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// type, language and payCountry are written even when 0.
 /// </summary>
 private static void Write(ElvoFen.MsgShopReq instance, ProtoWriter dest)
 {
  WStr(1, instance.version, dest);
  WStr(2, instance.channel, dest);
  WInt(3, instance.type, dest);
  WInt(4, instance.language, dest);
  WInt(5, instance.payCountry, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgShopReq Read(ElvoFen.MsgShopReq instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgShopReq(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.version = source.ReadString(); break;
   case 2: instance.channel = source.ReadString(); break;
   case 3: instance.type = source.ReadInt32(); break;
   case 4: instance.language = source.ReadInt32(); break;
   case 5: instance.payCountry = source.ReadInt32(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// note and shop are ints, always written.
 /// </summary>
 private static void Write(ElvoFen.MsgShopVersionRep instance, ProtoWriter dest)
 {
  WInt(1, instance.note, dest);
  WInt(2, instance.shop, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgShopVersionRep Read(ElvoFen.MsgShopVersionRep instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgShopVersionRep(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.note = source.ReadInt32(); break;
   case 2: instance.shop = source.ReadInt32(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// version and channel only.
 /// </summary>
 private static void Write(ElvoFen.MsgShopVersionReq instance, ProtoWriter dest)
 {
  WStr(1, instance.version, dest);
  WStr(2, instance.channel, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgShopVersionReq Read(ElvoFen.MsgShopVersionReq instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgShopVersionReq(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.version = source.ReadString(); break;
   case 2: instance.channel = source.ReadString(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// data entries are sub-messages at field 2, between two always-written ints.
 /// </summary>
 private static void Write(ElvoFen.MsgSignInInfoRep instance, ProtoWriter dest)
 {
  WInt(1, instance.lastIndex, dest);
  WList(2, instance.data, Write, dest);
  WInt(3, instance.signed, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgSignInInfoRep Read(ElvoFen.MsgSignInInfoRep instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgSignInInfoRep(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.lastIndex = source.ReadInt32(); break;
   case 2: RList(instance.data, Read, source); break;
   case 3: instance.signed = source.ReadInt32(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// Token and version only.
 /// </summary>
 private static void Write(ElvoFen.MsgSignInInfoReq instance, ProtoWriter dest)
 {
  WStr(1, instance.token, dest);
  WStr(2, instance.version, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgSignInInfoReq Read(ElvoFen.MsgSignInInfoReq instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgSignInInfoReq(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.token = source.ReadString(); break;
   case 2: instance.version = source.ReadString(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// data is a single sub-message, left out when null.
 /// </summary>
 private static void Write(ElvoFen.MsgSignInRep instance, ProtoWriter dest)
 {
  WInt(1, instance.curIndex, dest);
  WSub(2, instance.data, Write, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgSignInRep Read(ElvoFen.MsgSignInRep instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgSignInRep(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.curIndex = source.ReadInt32(); break;
   case 2: instance.data = RSub(instance.data, Read, source); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// uid is written even when 0.
 /// </summary>
 private static void Write(ElvoFen.MsgSignInReq instance, ProtoWriter dest)
 {
  WStr(1, instance.token, dest);
  WStr(2, instance.version, dest);
  WInt(3, instance.uid, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgSignInReq Read(ElvoFen.MsgSignInReq instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgSignInReq(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.token = source.ReadString(); break;
   case 2: instance.version = source.ReadString(); break;
   case 3: instance.uid = source.ReadInt32(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// hero and generalHero are left out when null. treasureList is written unpacked.
 /// </summary>
 private static void Write(ElvoFen.MsgStartFightRep instance, ProtoWriter dest)
 {
  WSub(1, instance.hero, Write, dest);
  WSub(2, instance.generalHero, Write, dest);
  WInts(3, instance.treasureList, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgStartFightRep Read(ElvoFen.MsgStartFightRep instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgStartFightRep(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.hero = RSub(instance.hero, Read, source); break;
   case 2: instance.generalHero = RSub(instance.generalHero, Read, source); break;
   case 3: RInts(instance.treasureList, source); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// other_guid is written even when 0.
 /// </summary>
 private static void Write(ElvoFen.MsgStartFightReq instance, ProtoWriter dest)
 {
  WStr(1, instance.token, dest);
  WStr(2, instance.version, dest);
  WInt(3, instance.other_guid, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgStartFightReq Read(ElvoFen.MsgStartFightReq instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgStartFightReq(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.token = source.ReadString(); break;
   case 2: instance.version = source.ReadString(); break;
   case 3: instance.other_guid = source.ReadInt32(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// cardInfo is left out when null.
 /// </summary>
 private static void Write(ElvoFen.MsgTakeMonthCardGiftRep instance, ProtoWriter dest)
 {
  WSub(1, instance.cardInfo, Write, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgTakeMonthCardGiftRep Read(ElvoFen.MsgTakeMonthCardGiftRep instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgTakeMonthCardGiftRep(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.cardInfo = RSub(instance.cardInfo, Read, source); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// version is an int here, while the requests carry it as a string.
 /// </summary>
 private static void Write(ElvoFen.MsgUserMonitorRep instance, ProtoWriter dest)
 {
  WInt(1, instance.version, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgUserMonitorRep Read(ElvoFen.MsgUserMonitorRep instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgUserMonitorRep(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.version = source.ReadInt32(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// Four sub-message lists at 6–9. uid is written even when 0.
 /// </summary>
 private static void Write(ElvoFen.MsgUserMonitorReq instance, ProtoWriter dest)
 {
  WStr(1, instance.token, dest);
  WStr(2, instance.version, dest);
  WStr(3, instance.channel, dest);
  WInt(4, instance.uid, dest);
  WStr(5, instance.deviceid, dest);
  WList(6, instance.intInfo, Write, dest);
  WList(7, instance.arrayInfo, Write, dest);
  WList(8, instance.stringInfo, Write, dest);
  WList(9, instance.objInfo, Write, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.MsgUserMonitorReq Read(ElvoFen.MsgUserMonitorReq instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.MsgUserMonitorReq(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.token = source.ReadString(); break;
   case 2: instance.version = source.ReadString(); break;
   case 3: instance.channel = source.ReadString(); break;
   case 4: instance.uid = source.ReadInt32(); break;
   case 5: instance.deviceid = source.ReadString(); break;
   case 6: RList(instance.intInfo, Read, source); break;
   case 7: RList(instance.arrayInfo, Read, source); break;
   case 8: RList(instance.stringInfo, Read, source); break;
   case 9: RList(instance.objInfo, Read, source); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// All four ints are always written.
 /// </summary>
 private static void Write(ElvoFen.PVPEquip instance, ProtoWriter dest)
 {
  WInt(1, instance.id, dest);
  WInt(2, instance.level, dest);
  WInt(3, instance.type, dest);
  WInt(4, instance.stepLevel, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.PVPEquip Read(ElvoFen.PVPEquip instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.PVPEquip(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.id = source.ReadInt32(); break;
   case 2: instance.level = source.ReadInt32(); break;
   case 3: instance.type = source.ReadInt32(); break;
   case 4: instance.stepLevel = source.ReadInt32(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// Every field but name is an int and always written, so a head or frame of 0 goes out as 0.
 /// </summary>
 private static void Write(ElvoFen.PVPPlayer instance, ProtoWriter dest)
 {
  WInt(1, instance.guid, dest);
  WStr(2, instance.name, dest);
  WInt(3, instance.level, dest);
  WInt(4, instance.score, dest);
  WInt(5, instance.templateID, dest);
  WInt(6, instance.generallevel, dest);
  WInt(7, instance.generalStar, dest);
  WInt(8, instance.fightPower, dest);
  WInt(9, instance.fashion, dest);
  WInt(10, instance.vip, dest);
  WInt(11, instance.head, dest);
  WInt(12, instance.frame, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.PVPPlayer Read(ElvoFen.PVPPlayer instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.PVPPlayer(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.guid = source.ReadInt32(); break;
   case 2: instance.name = source.ReadString(); break;
   case 3: instance.level = source.ReadInt32(); break;
   case 4: instance.score = source.ReadInt32(); break;
   case 5: instance.templateID = source.ReadInt32(); break;
   case 6: instance.generallevel = source.ReadInt32(); break;
   case 7: instance.generalStar = source.ReadInt32(); break;
   case 8: instance.fightPower = source.ReadInt32(); break;
   case 9: instance.fashion = source.ReadInt32(); break;
   case 10: instance.vip = source.ReadInt32(); break;
   case 11: instance.head = source.ReadInt32(); break;
   case 12: instance.frame = source.ReadInt32(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// value is the raw int that PVPHeroData divides by its scale, so 1500 at scale 10000 gives 0.15.
 /// </summary>
 private static void Write(ElvoFen.PVPProperty instance, ProtoWriter dest)
 {
  WInt(1, instance.key, dest);
  WInt(2, instance.value, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.PVPProperty Read(ElvoFen.PVPProperty instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.PVPProperty(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.key = source.ReadInt32(); break;
   case 2: instance.value = source.ReadInt32(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// Both ints are always written.
 /// </summary>
 private static void Write(ElvoFen.PVPSkill instance, ProtoWriter dest)
 {
  WInt(1, instance.id, dest);
  WInt(2, instance.level, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.PVPSkill Read(ElvoFen.PVPSkill instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.PVPSkill(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.id = source.ReadInt32(); break;
   case 2: instance.level = source.ReadInt32(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }


 /// <summary>
 /// Here the frame field is called headFrame, at 8. The general sits at 11 and 12.
 /// </summary>
 private static ElvoFen.PlunderPlayerDataSimple Read(ElvoFen.PlunderPlayerDataSimple instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.PlunderPlayerDataSimple(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.uid = source.ReadInt32(); break;
   case 2: instance.level = source.ReadInt32(); break;
   case 3: instance.name = source.ReadString(); break;
   case 4: instance.fight = source.ReadInt32(); break;
   case 5: instance.dungeonCount = source.ReadInt32(); break;
   case 6: instance.area = source.ReadString(); break;
   case 7: instance.head = source.ReadInt32(); break;
   case 8: instance.headFrame = source.ReadInt32(); break;
   case 9: instance.fashion = source.ReadInt32(); break;
   case 10: instance.vip = source.ReadInt32(); break;
   case 11: instance.generalId = source.ReadInt32(); break;
   case 12: instance.generalLevel = source.ReadInt32(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// isAtk is an int, not a flag. gold, gem and equipMat are at 4–6.
 /// </summary>
 private static void Write(ElvoFen.PlunderRecordData instance, ProtoWriter dest)
 {
  WInt(1, instance.result, dest);
  WInt(2, instance.isAtk, dest);
  WStr(3, instance.name, dest);
  WInt(4, instance.gold, dest);
  WInt(5, instance.gem, dest);
  WInt(6, instance.equipMat, dest);
  WStr(7, instance.area, dest);
  WStr(8, instance.time, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.PlunderRecordData Read(ElvoFen.PlunderRecordData instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.PlunderRecordData(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.result = source.ReadInt32(); break;
   case 2: instance.isAtk = source.ReadInt32(); break;
   case 3: instance.name = source.ReadString(); break;
   case 4: instance.gold = source.ReadInt32(); break;
   case 5: instance.gem = source.ReadInt32(); break;
   case 6: instance.equipMat = source.ReadInt32(); break;
   case 7: instance.area = source.ReadString(); break;
   case 8: instance.time = source.ReadString(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// Ten fields, with username as the only string.
 /// </summary>
 private static void Write(ElvoFen.Rank instance, ProtoWriter dest)
 {
  WInt(1, instance.uid, dest);
  WStr(2, instance.username, dest);
  WInt(3, instance.fight, dest);
  WInt(4, instance.star, dest);
  WInt(5, instance.weaponFight, dest);
  WInt(6, instance.stage, dest);
  WInt(7, instance.score, dest);
  WInt(8, instance.vip, dest);
  WInt(9, instance.head, dest);
  WInt(10, instance.frame, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.Rank Read(ElvoFen.Rank instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.Rank(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.uid = source.ReadInt32(); break;
   case 2: instance.username = source.ReadString(); break;
   case 3: instance.fight = source.ReadInt32(); break;
   case 4: instance.star = source.ReadInt32(); break;
   case 5: instance.weaponFight = source.ReadInt32(); break;
   case 6: instance.stage = source.ReadInt32(); break;
   case 7: instance.score = source.ReadInt32(); break;
   case 8: instance.vip = source.ReadInt32(); break;
   case 9: instance.head = source.ReadInt32(); break;
   case 10: instance.frame = source.ReadInt32(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// value is an int list written unpacked and read in either form.
 /// </summary>
 private static void Write(ElvoFen.ValueArray instance, ProtoWriter dest)
 {
  WStr(1, instance.key, dest);
  WInts(2, instance.value, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.ValueArray Read(ElvoFen.ValueArray instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.ValueArray(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.key = source.ReadString(); break;
   case 2: RInts(instance.value, source); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// value is written even when false.
 /// </summary>
 private static void Write(ElvoFen.ValueBool instance, ProtoWriter dest)
 {
  WStr(1, instance.key, dest);
  WBool(2, instance.value, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.ValueBool Read(ElvoFen.ValueBool instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.ValueBool(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.key = source.ReadString(); break;
   case 2: instance.value = source.ReadBoolean(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// value is a bool list written unpacked and read in either form.
 /// </summary>
 private static void Write(ElvoFen.ValueBoolAry instance, ProtoWriter dest)
 {
  WStr(1, instance.key, dest);
  WBools(2, instance.value, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.ValueBoolAry Read(ElvoFen.ValueBoolAry instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.ValueBoolAry(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.key = source.ReadString(); break;
   case 2: RBools(instance.value, source); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// value is written even when 0.
 /// </summary>
 private static void Write(ElvoFen.ValueInt instance, ProtoWriter dest)
 {
  WStr(1, instance.key, dest);
  WInt(2, instance.value, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.ValueInt Read(ElvoFen.ValueInt instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.ValueInt(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.key = source.ReadString(); break;
   case 2: instance.value = source.ReadInt32(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// value entries are sub-messages at field 2.
 /// </summary>
 private static void Write(ElvoFen.ValueIntMap instance, ProtoWriter dest)
 {
  WStr(1, instance.key, dest);
  WList(2, instance.value, Write, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.ValueIntMap Read(ElvoFen.ValueIntMap instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.ValueIntMap(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.key = source.ReadString(); break;
   case 2: RList(instance.value, Read, source); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// Same shape as ValueString: both key and value are optional strings.
 /// </summary>
 private static void Write(ElvoFen.ValueObject instance, ProtoWriter dest)
 {
  WStr(1, instance.key, dest);
  WStr(2, instance.value, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.ValueObject Read(ElvoFen.ValueObject instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.ValueObject(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.key = source.ReadString(); break;
   case 2: instance.value = source.ReadString(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// Both fields are optional strings.
 /// </summary>
 private static void Write(ElvoFen.ValueString instance, ProtoWriter dest)
 {
  WStr(1, instance.key, dest);
  WStr(2, instance.value, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.ValueString Read(ElvoFen.ValueString instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.ValueString(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.key = source.ReadString(); break;
   case 2: instance.value = source.ReadString(); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// Null entries in value are dropped on write.
 /// </summary>
 private static void Write(ElvoFen.ValueStringAry instance, ProtoWriter dest)
 {
  WStr(1, instance.key, dest);
  WStrs(2, instance.value, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.ValueStringAry Read(ElvoFen.ValueStringAry instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.ValueStringAry(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.key = source.ReadString(); break;
   case 2: RStrs(instance.value, source); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }

 /// <summary>
 /// value entries are sub-messages at field 2.
 /// </summary>
 private static void Write(ElvoFen.ValueStringMap instance, ProtoWriter dest)
 {
  WStr(1, instance.key, dest);
  WList(2, instance.value, Write, dest);
  ProtoWriter.AppendExtensionData(instance, dest);
 }
 private static ElvoFen.ValueStringMap Read(ElvoFen.ValueStringMap instance, ProtoReader source)
 {
  if (instance == null) ProtoReader.NoteObject(instance = new ElvoFen.ValueStringMap(), source);
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   switch (num)
   {
   case 1: instance.key = source.ReadString(); break;
   case 2: RList(instance.value, Read, source); break;
   default: source.AppendExtensionData(instance); break;
   }
  return instance;
 }
}
