/*
 * Converts several message types to and from the protocol buffers wire format with protobuf-net's
 * low-level ProtoReader and ProtoWriter. Each Write first rejects subclasses. It then emits the
 * known fields in ascending field-number order as a tag followed by a value, wraps nested messages
 * as length-prefixed sub-items, and ends with any stored extension data. Each Read loops over
 * field headers until the current message or sub-item ends, switches on the field number, creates
 * the instance lazily and registers it with the reader through NoteObject, and keeps unrecognised
 * fields as extension data. Nested types are handled by calling the overload for the field's
 * static type, so MsgDungeonCollectionReq leads into PlunderPlayerData, which leads into Hero_Data
 * and DungeonData.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;
using System.Collections.Generic;

public sealed partial class ProtoModelSerializer : ProtoBuf.Meta.TypeModel
{
 /// <summary>
 /// Reads a MsgPlunderRecordRep from the reader's current scope. A non-null instance has fields
 /// merged into it; with null, a new object is returned, even when the scope holds no fields at
 /// all.
 /// </summary>
 private static ElvoFen.MsgPlunderRecordRep Read(ElvoFen.MsgPlunderRecordRep instance, ProtoBuf.ProtoReader source)
 {
  int num;
  // ReadFieldHeader yields 0 at the end of the stream or of the enclosing sub-item, which ends the
  // loop; unknown numbers still return a positive value and go to the default branch.
  while ((num = source.ReadFieldHeader()) > 0)
   {
    switch (num) {
    case 1:
    // The object is created on the first field seen, so a caller-supplied instance is reused;
    // NoteObject registers the new object with the reader before any child is read.
    if (instance == null) {
     ProtoBuf.ProtoReader.NoteObject((instance = new ElvoFen.MsgPlunderRecordRep()), source);
    }
// A varint int32; the bytes 0x08 0x05 give field 1 with value 5. A later field 1 in the same
// message overwrites the earlier value.
instance.result = (int)source.ReadInt32();
break;
    case 2:
    if (instance == null) {
     ProtoBuf.ProtoReader.NoteObject((instance = new ElvoFen.MsgPlunderRecordRep()), source);
    }
List<ElvoFen.PlunderRecordData> dataList = instance.dataList;
if (dataList == null) dataList = new List<ElvoFen.PlunderRecordData>();
// The field number is remembered so the loop below continues only while the next header repeats
// it.
int fieldNumber = source.FieldNumber;
// Each repeated entry is a length-delimited sub-message. StartSubItem bounds the reader to that
// length, so the nested Read stops at the element's end. EndSubItem must get the same token back
// to restore the outer bound.
do {
 ProtoBuf.SubItemToken t = ProtoBuf.ProtoReader.StartSubItem(source);
 // Passing null makes the nested Read build a fresh element for each entry.
 ElvoFen.PlunderRecordData item = Read((ElvoFen.PlunderRecordData)null, source);
 ProtoBuf.ProtoReader.EndSubItem(t, source);
 dataList.Add(item);
} while (source.TryReadFieldHeader(fieldNumber));
break;
    default:
    if (instance == null) {
     ProtoBuf.ProtoReader.NoteObject((instance = new ElvoFen.MsgPlunderRecordRep()), source);
    }
// Fields with unknown numbers are stored on the instance, so a Write of the same type can re-emit
// them through AppendExtensionData.
source.AppendExtensionData(instance);
break;
    }
}
// Reached when the scope was empty; the caller still gets an object rather than null.
if (instance == null) {
 ProtoBuf.ProtoReader.NoteObject((instance = new ElvoFen.MsgPlunderRecordRep()), source);
}
return instance;
  }

 /// <summary>
 /// Writes fields 1 to 5 in order. The three strings and selfData are skipped when null, and
 /// infoType is always written, even when it is zero.
 /// </summary>
 private static void Write(ElvoFen.MsgDungeonCollectionReq instance, ProtoBuf.ProtoWriter dest)
 {
  // Only the exact type is accepted: a subclass instance throws, because this routine knows only
  // the declared fields.
  if ((object)(instance.GetType()) != (object)typeof(ElvoFen.MsgDungeonCollectionReq)) TypeModel.ThrowUnexpectedSubtype(typeof(ElvoFen.MsgDungeonCollectionReq), instance.GetType());
string token = (string)instance.token; if (token != null) {
// Header for field 1 with wire type String: tag byte (1<<3)|2 = 0x0A, followed by a
// length-prefixed UTF-8 payload.
ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
 ProtoBuf.ProtoWriter.WriteString(token, dest);
}
string version = (string)instance.version; if (version != null) {
ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
 ProtoBuf.ProtoWriter.WriteString(version, dest);
}
string channel = (string)instance.channel; if (channel != null) {
ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
 ProtoBuf.ProtoWriter.WriteString(channel, dest);
}
int infoType = (int)instance.infoType;
// Tag byte (4<<3)|0 = 0x20, so infoType 3 encodes as 0x20 0x03. A negative value takes ten varint
// bytes, because int32 is sign-extended.
ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest);
ProtoBuf.ProtoWriter.WriteInt32(infoType, dest);
ElvoFen.PlunderPlayerData selfData = (ElvoFen.PlunderPlayerData)instance.selfData; if (selfData != null) {
ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, dest);
 // StartSubItem reserves the length prefix for field 5, and EndSubItem fills it in once
 // Write(selfData) has finished. The token ties the pair together on this writer.
 ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(selfData, dest);
 Write(selfData, dest);
 ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
}
 // Extension data goes after the known fields, so unknown fields read earlier survive a round
 // trip.
 ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
  }
  /// <summary>
  /// Reads a MsgDungeonCollectionReq, merging into the given instance or creating one, with the
  /// same loop and end-of-scope rules as the reader above.
  /// </summary>
  private static ElvoFen.MsgDungeonCollectionReq Read(ElvoFen.MsgDungeonCollectionReq instance, ProtoBuf.ProtoReader source)
 {
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   {
    switch (num) {
    case 1:
    if (instance == null) {
     ProtoBuf.ProtoReader.NoteObject((instance = new ElvoFen.MsgDungeonCollectionReq()), source);
    }
string token_1 = source.ReadString();
// A string is assigned only when the reader yields one, so a null result leaves any existing value
// in place.
if (token_1 != null) instance.token = token_1;
break;
    case 2:
    if (instance == null) {
     ProtoBuf.ProtoReader.NoteObject((instance = new ElvoFen.MsgDungeonCollectionReq()), source);
    }
string version_2 = source.ReadString();
if (version_2 != null) instance.version = version_2;
break;
    case 3:
    if (instance == null) {
     ProtoBuf.ProtoReader.NoteObject((instance = new ElvoFen.MsgDungeonCollectionReq()), source);
    }
string channel_3 = source.ReadString();
if (channel_3 != null) instance.channel = channel_3;
break;
    case 4:
    if (instance == null) {
     ProtoBuf.ProtoReader.NoteObject((instance = new ElvoFen.MsgDungeonCollectionReq()), source);
    }
instance.infoType = (int)source.ReadInt32();
break;
    case 5:
    if (instance == null) {
     ProtoBuf.ProtoReader.NoteObject((instance = new ElvoFen.MsgDungeonCollectionReq()), source);
    }
ProtoBuf.SubItemToken token_selfData = ProtoBuf.ProtoReader.StartSubItem(source);
 // The existing selfData is passed in, so repeated occurrences of field 5 are merged into one
 // object instead of replacing it; when selfData is null, the nested Read creates a new object.
 ElvoFen.PlunderPlayerData selfData_5 = Read(instance.selfData, source);
 ProtoBuf.ProtoReader.EndSubItem(token_selfData, source);
ElvoFen.PlunderPlayerData selfData_5_1 = (ElvoFen.PlunderPlayerData)selfData_5;
// The field is only replaced by a non-null result.
if (selfData_5_1 != null) instance.selfData = selfData_5_1;
break;
    default:
    if (instance == null) {
     ProtoBuf.ProtoReader.NoteObject((instance = new ElvoFen.MsgDungeonCollectionReq()), source);
    }
source.AppendExtensionData(instance);
break;
    }
}
if (instance == null) {
 ProtoBuf.ProtoReader.NoteObject((instance = new ElvoFen.MsgDungeonCollectionReq()), source);
}
return instance;
  }


  /// <summary>
  /// Writes five int32 fields unconditionally, then the two award lists. Each list element gets its
  /// own header, and a null or empty list writes nothing for its field number.
  /// </summary>
  private static void Write(ElvoFen.MsgDungeonCollectionRep instance, ProtoBuf.ProtoWriter dest)
 {
  if ((object)(instance.GetType()) != (object)typeof(ElvoFen.MsgDungeonCollectionRep)) TypeModel.ThrowUnexpectedSubtype(typeof(ElvoFen.MsgDungeonCollectionRep), instance.GetType());
int result = (int)instance.result;
ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
ProtoBuf.ProtoWriter.WriteInt32(result, dest);
int infoType = (int)instance.infoType;
ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
ProtoBuf.ProtoWriter.WriteInt32(infoType, dest);
int defFail = (int)instance.defFail;
ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
ProtoBuf.ProtoWriter.WriteInt32(defFail, dest);
int atkSuc = (int)instance.atkSuc;
ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest);
ProtoBuf.ProtoWriter.WriteInt32(atkSuc, dest);
int collected = (int)instance.collected;
ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, dest);
ProtoBuf.ProtoWriter.WriteInt32(collected, dest);
List<ElvoFen.CollectionAwardData> extraData_yday = instance.extraData_yday; if (extraData_yday != null) {
List<ElvoFen.CollectionAwardData>.Enumerator en = extraData_yday.GetEnumerator();
while (en.MoveNext()) {
        ElvoFen.CollectionAwardData item = en.Current;
// Tag byte (6<<3)|2 = 0x32 before each element; a list of three items produces three separate
// field-6 entries, each with its own length prefix.
ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, dest);
 ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(item, dest);
 Write(item, dest);
 ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
}
}
List<ElvoFen.CollectionAwardData> extraData_tday = instance.extraData_tday; if (extraData_tday != null) {
List<ElvoFen.CollectionAwardData>.Enumerator en = extraData_tday.GetEnumerator();
while (en.MoveNext()) {
        ElvoFen.CollectionAwardData item = en.Current;
// The same element type as field 6, kept apart on the wire only by field number 7 (tag byte 0x3A).
ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.String, dest);
 ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(item, dest);
 Write(item, dest);
 ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
}
}
 // Unknown fields captured by Read are appended after both lists.
 ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
  }
  /// <summary>
  /// Reads a MsgDungeonCollectionRep. Fields 6 and 7 share an element type and are told apart only
  /// by their number.
  /// </summary>
  private static ElvoFen.MsgDungeonCollectionRep Read(ElvoFen.MsgDungeonCollectionRep instance, ProtoBuf.ProtoReader source)
 {
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   {
    switch (num) {
    case 1:
    if (instance == null) {
     ProtoBuf.ProtoReader.NoteObject((instance = new ElvoFen.MsgDungeonCollectionRep()), source);
    }
instance.result = (int)source.ReadInt32();
break;
    case 2:
    if (instance == null) {
     ProtoBuf.ProtoReader.NoteObject((instance = new ElvoFen.MsgDungeonCollectionRep()), source);
    }
instance.infoType = (int)source.ReadInt32();
break;
    case 3:
    if (instance == null) {
     ProtoBuf.ProtoReader.NoteObject((instance = new ElvoFen.MsgDungeonCollectionRep()), source);
    }
instance.defFail = (int)source.ReadInt32();
break;
    case 4:
    if (instance == null) {
     ProtoBuf.ProtoReader.NoteObject((instance = new ElvoFen.MsgDungeonCollectionRep()), source);
    }
instance.atkSuc = (int)source.ReadInt32();
break;
    case 5:
    if (instance == null) {
     ProtoBuf.ProtoReader.NoteObject((instance = new ElvoFen.MsgDungeonCollectionRep()), source);
    }
instance.collected = (int)source.ReadInt32();
break;
    case 6:
    if (instance == null) {
     ProtoBuf.ProtoReader.NoteObject((instance = new ElvoFen.MsgDungeonCollectionRep()), source);
    }
List<ElvoFen.CollectionAwardData> extraData_yday = instance.extraData_yday;
if (extraData_yday == null) extraData_yday = new List<ElvoFen.CollectionAwardData>();
// The number of the first field-6 header, reused so that only consecutive field-6 entries are
// gathered in this pass; a later run of field 6 enters this case again.
int fieldNumber = source.FieldNumber;
do {
 ProtoBuf.SubItemToken t = ProtoBuf.ProtoReader.StartSubItem(source);
 ElvoFen.CollectionAwardData item = Read((ElvoFen.CollectionAwardData)null, source);
 ProtoBuf.ProtoReader.EndSubItem(t, source);
 extraData_yday.Add(item);
} while (source.TryReadFieldHeader(fieldNumber));
break;
    case 7:
    if (instance == null) {
     ProtoBuf.ProtoReader.NoteObject((instance = new ElvoFen.MsgDungeonCollectionRep()), source);
    }
List<ElvoFen.CollectionAwardData> extraData_tday = instance.extraData_tday;
if (extraData_tday == null) extraData_tday = new List<ElvoFen.CollectionAwardData>();
// Same pattern for field 7, with its own number so the two repeated runs never mix.
int fieldNumber2 = source.FieldNumber;
do {
 ProtoBuf.SubItemToken t2 = ProtoBuf.ProtoReader.StartSubItem(source);
 ElvoFen.CollectionAwardData item = Read((ElvoFen.CollectionAwardData)null, source);
 ProtoBuf.ProtoReader.EndSubItem(t2, source);
 extraData_tday.Add(item);
} while (source.TryReadFieldHeader(fieldNumber2));
break;
    default:
    if (instance == null) {
     ProtoBuf.ProtoReader.NoteObject((instance = new ElvoFen.MsgDungeonCollectionRep()), source);
    }
source.AppendExtensionData(instance);
break;
    }
}
if (instance == null) {
 ProtoBuf.ProtoReader.NoteObject((instance = new ElvoFen.MsgDungeonCollectionRep()), source);
}
return instance;
  }


  /// <summary>
  /// Writes the thirteen fields of PlunderPlayerData. name, the two Hero_Data sub-messages and the
  /// lists are optional; all other ints are always written.
  /// </summary>
  private static void Write(ElvoFen.PlunderPlayerData instance, ProtoBuf.ProtoWriter dest)
 {
  if ((object)(instance.GetType()) != (object)typeof(ElvoFen.PlunderPlayerData)) TypeModel.ThrowUnexpectedSubtype(typeof(ElvoFen.PlunderPlayerData), instance.GetType());
int guid = (int)instance.guid;
ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
ProtoBuf.ProtoWriter.WriteInt32(guid, dest);
int level = (int)instance.level;
ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
ProtoBuf.ProtoWriter.WriteInt32(level, dest);
string name = (string)instance.name; if (name != null) {
ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
 ProtoBuf.ProtoWriter.WriteString(name, dest);
}
int fightPower = (int)instance.fightPower;
ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest);
ProtoBuf.ProtoWriter.WriteInt32(fightPower, dest);
// selfData and generalData go through the same Hero_Data overload and are distinguished only by
// field numbers 5 and 6.
ElvoFen.Hero_Data selfData = (ElvoFen.Hero_Data)instance.selfData; if (selfData != null) {
ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, dest);
 ProtoBuf.SubItemToken stoken = ProtoBuf.ProtoWriter.StartSubItem(selfData, dest);
 Write(selfData, dest);
 ProtoBuf.ProtoWriter.EndSubItem(stoken, dest);
}
ElvoFen.Hero_Data generalData = (ElvoFen.Hero_Data)instance.generalData; if (generalData != null) {
ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, dest);
 ProtoBuf.SubItemToken stoken_1 = ProtoBuf.ProtoWriter.StartSubItem(generalData, dest);
 Write(generalData, dest);
 ProtoBuf.ProtoWriter.EndSubItem(stoken_1, dest);
}
int fashion = (int)instance.fashion;
ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, dest);
ProtoBuf.ProtoWriter.WriteInt32(fashion, dest);
int vip = (int)instance.vip;
ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, dest);
ProtoBuf.ProtoWriter.WriteInt32(vip, dest);
int head = (int)instance.head;
ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Variant, dest);
ProtoBuf.ProtoWriter.WriteInt32(head, dest);
int frame = (int)instance.frame;
ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.Variant, dest);
ProtoBuf.ProtoWriter.WriteInt32(frame, dest);
int dungeonCount = (int)instance.dungeonCount;
ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.Variant, dest);
ProtoBuf.ProtoWriter.WriteInt32(dungeonCount, dest);
List<ElvoFen.DungeonData> dungeonIdList = instance.dungeonIdList; if (dungeonIdList != null) {
List<ElvoFen.DungeonData>.Enumerator en = dungeonIdList.GetEnumerator();
while (en.MoveNext()) {
        ElvoFen.DungeonData item = en.Current;
// Tag byte (12<<3)|2 = 0x62, repeated once for each DungeonData element.
ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.String, dest);
 ProtoBuf.SubItemToken stoken_2 = ProtoBuf.ProtoWriter.StartSubItem(item, dest);
 Write(item, dest);
 ProtoBuf.ProtoWriter.EndSubItem(stoken_2, dest);
}
}
// treasureList is written unpacked, with a header before every value: [7, 9] becomes 0x68 0x07
// 0x68 0x09, where 0x68 is (13<<3)|0.
List<int> treasureList = instance.treasureList; if (treasureList != null) {
List<int>.Enumerator en_1 = treasureList.GetEnumerator();
while (en_1.MoveNext()) {
        int val = en_1.Current;
ProtoBuf.ProtoWriter.WriteFieldHeader(13, ProtoBuf.WireType.Variant, dest);
 ProtoBuf.ProtoWriter.WriteInt32(val, dest);
}
}
 // Extension data is appended after every known field.
 ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
  }
  /// <summary>
  /// Reads a PlunderPlayerData. Both Hero_Data fields merge into any existing objects, and field 13
  /// accepts either list encoding.
  /// </summary>
  private static ElvoFen.PlunderPlayerData Read(ElvoFen.PlunderPlayerData instance, ProtoBuf.ProtoReader source)
 {
  int num;
  while ((num = source.ReadFieldHeader()) > 0)
   {
    switch (num) {
    case 1:
    if (instance == null) {
     ProtoBuf.ProtoReader.NoteObject((instance = new ElvoFen.PlunderPlayerData()), source);
    }
instance.guid = (int)source.ReadInt32();
break;
    case 2:
    if (instance == null) {
     ProtoBuf.ProtoReader.NoteObject((instance = new ElvoFen.PlunderPlayerData()), source);
    }
instance.level = (int)source.ReadInt32();
break;
    case 3:
    if (instance == null) {
     ProtoBuf.ProtoReader.NoteObject((instance = new ElvoFen.PlunderPlayerData()), source);
    }
string name_3 = source.ReadString();
if (name_3 != null) instance.name = name_3;
break;
    case 4:
    if (instance == null) {
     ProtoBuf.ProtoReader.NoteObject((instance = new ElvoFen.PlunderPlayerData()), source);
    }
instance.fightPower = (int)source.ReadInt32();
break;
    case 5:
    if (instance == null) {
     ProtoBuf.ProtoReader.NoteObject((instance = new ElvoFen.PlunderPlayerData()), source);
    }
ProtoBuf.SubItemToken token_selfData = ProtoBuf.ProtoReader.StartSubItem(source);
 // The current selfData is passed so that repeated field-5 entries are merged into it.
 ElvoFen.Hero_Data selfData_5 = Read(instance.selfData, source);
 ProtoBuf.ProtoReader.EndSubItem(token_selfData, source);
ElvoFen.Hero_Data selfData_5_1 = (ElvoFen.Hero_Data)selfData_5;
if (selfData_5_1 != null) instance.selfData = selfData_5_1;
break;
    case 6:
    if (instance == null) {
     ProtoBuf.ProtoReader.NoteObject((instance = new ElvoFen.PlunderPlayerData()), source);
    }
ProtoBuf.SubItemToken token_generalData = ProtoBuf.ProtoReader.StartSubItem(source);
 // The same merge for generalData under field 6.
 ElvoFen.Hero_Data generalData_6 = Read(instance.generalData, source);
 ProtoBuf.ProtoReader.EndSubItem(token_generalData, source);
ElvoFen.Hero_Data generalData_6_1 = (ElvoFen.Hero_Data)generalData_6;
if (generalData_6_1 != null) instance.generalData = generalData_6_1;
break;
    case 7:
    if (instance == null) {
     ProtoBuf.ProtoReader.NoteObject((instance = new ElvoFen.PlunderPlayerData()), source);
    }
instance.fashion = (int)source.ReadInt32();
break;
    case 8:
    if (instance == null) {
     ProtoBuf.ProtoReader.NoteObject((instance = new ElvoFen.PlunderPlayerData()), source);
    }
instance.vip = (int)source.ReadInt32();
break;
    case 9:
    if (instance == null) {
     ProtoBuf.ProtoReader.NoteObject((instance = new ElvoFen.PlunderPlayerData()), source);
    }
instance.head = (int)source.ReadInt32();
break;
    case 10:
    if (instance == null) {
     ProtoBuf.ProtoReader.NoteObject((instance = new ElvoFen.PlunderPlayerData()), source);
    }
instance.frame = (int)source.ReadInt32();
break;
    case 11:
    if (instance == null) {
     ProtoBuf.ProtoReader.NoteObject((instance = new ElvoFen.PlunderPlayerData()), source);
    }
instance.dungeonCount = (int)source.ReadInt32();
break;
    case 12:
    if (instance == null) {
     ProtoBuf.ProtoReader.NoteObject((instance = new ElvoFen.PlunderPlayerData()), source);
    }
List<ElvoFen.DungeonData> dungeonIdList = instance.dungeonIdList;
if (dungeonIdList == null) dungeonIdList = new List<ElvoFen.DungeonData>();
int fieldNumber = source.FieldNumber;
do {
 ProtoBuf.SubItemToken t = ProtoBuf.ProtoReader.StartSubItem(source);
 ElvoFen.DungeonData item = Read((ElvoFen.DungeonData)null, source);
 ProtoBuf.ProtoReader.EndSubItem(t, source);
 dungeonIdList.Add(item);
} while (source.TryReadFieldHeader(fieldNumber));
break;
    case 13:
    if (instance == null) {
     ProtoBuf.ProtoReader.NoteObject((instance = new ElvoFen.PlunderPlayerData()), source);
    }
List<int> treasureList = instance.treasureList;
if (treasureList == null) treasureList = new List<int>();
// A Variant wire type means unpacked entries, each with its own header. Wire type String means one
// packed block: for example, 0x6A 0x02 0x07 0x09 holds 7 and 9 under a single length prefix of 2
// bytes.
if (source.WireType != ProtoBuf.WireType.String) {
 int fieldNumber_1 = source.FieldNumber;
    do {
        // Reads one varint per header and keeps going while the next header is also field 13.
        treasureList.Add(source.ReadInt32());
    } while (source.TryReadFieldHeader(fieldNumber_1));
} else {
 // In the packed case, the sub-item bound stops HasSubValue once the block's declared byte length
 // has been consumed.
 ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
 while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source)) treasureList.Add(source.ReadInt32());
ProtoBuf.ProtoReader.EndSubItem(token, source);
}
break;
    default:
    if (instance == null) {
     ProtoBuf.ProtoReader.NoteObject((instance = new ElvoFen.PlunderPlayerData()), source);
    }
source.AppendExtensionData(instance);
break;
    }
}
if (instance == null) {
 ProtoBuf.ProtoReader.NoteObject((instance = new ElvoFen.PlunderPlayerData()), source);
}
return instance;
  }


  /// <summary>
  /// Writes the twelve fields of PlunderPlayerDataSimple. Only name (field 3) and area (field 6)
  /// can be left out, when null; every int field is always emitted, and there are no nested
  /// messages.
  /// </summary>
  private static void Write(ElvoFen.PlunderPlayerDataSimple instance, ProtoBuf.ProtoWriter dest)
 {
  if ((object)(instance.GetType()) != (object)typeof(ElvoFen.PlunderPlayerDataSimple)) TypeModel.ThrowUnexpectedSubtype(typeof(ElvoFen.PlunderPlayerDataSimple), instance.GetType());
int uid = (int)instance.uid;
ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
ProtoBuf.ProtoWriter.WriteInt32(uid, dest);
int level = (int)instance.level;
ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
ProtoBuf.ProtoWriter.WriteInt32(level, dest);
// Tag byte (3<<3)|2 = 0x1A when a name is present.
string name = (string)instance.name; if (name != null) {
ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
 ProtoBuf.ProtoWriter.WriteString(name, dest);
}
int fight = (int)instance.fight;
ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest);
ProtoBuf.ProtoWriter.WriteInt32(fight, dest);
int dungeonCount = (int)instance.dungeonCount;
ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, dest);
ProtoBuf.ProtoWriter.WriteInt32(dungeonCount, dest);
// area is the second optional string and uses tag byte (6<<3)|2 = 0x32.
string area = (string)instance.area; if (area != null) {
ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, dest);
 ProtoBuf.ProtoWriter.WriteString(area, dest);
}
int head = (int)instance.head;
ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, dest);
ProtoBuf.ProtoWriter.WriteInt32(head, dest);
int headFrame = (int)instance.headFrame;
ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, dest);
ProtoBuf.ProtoWriter.WriteInt32(headFrame, dest);
int fashion = (int)instance.fashion;
ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Variant, dest);
ProtoBuf.ProtoWriter.WriteInt32(fashion, dest);
int vip = (int)instance.vip;
ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.Variant, dest);
ProtoBuf.ProtoWriter.WriteInt32(vip, dest);
int generalId = (int)instance.generalId;
ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.Variant, dest);
ProtoBuf.ProtoWriter.WriteInt32(generalId, dest);
int generalLevel = (int)instance.generalLevel;
ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.Variant, dest);
ProtoBuf.ProtoWriter.WriteInt32(generalLevel, dest);
 // Unknown fields stored on the instance are written last.
 ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
  }

 }
