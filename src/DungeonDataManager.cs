/*
 * Tracks the player's dungeon progress: which dungeons are unlocked, the stars each has earned,
 * and running star totals per difficulty. It also handles star-award, first-pass-award and daily
 * collection rewards. LoadAllData fills static dictionaries from the StaticDungeon table: a
 * DungeonData cache and a map of which dungeon unlocks which. Every instance shares these
 * dictionaries. saveData persists progress through PlayerPrefsX as flat int arrays, and readData
 * rebuilds it, recomputing the star totals from the saved per-star flags. The collection methods
 * combine rewards from passed special dungeons with server-supplied extras before granting them
 * through UserData and BagManager.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using ElvoFen;
using UnityEngine;

public class DungeonDataManager
{
    public bool bDailyCollectionTaken;

    // Res Dic
    private static Dictionary<int, DungeonData> dungeonDic = new Dictionary<int, DungeonData>();
    /// <summary>
    /// Maps a prerequisite dungeon ID (a dungeon's linkeddg) to the normal and hard dungeons it
    /// unlocks. LoadAllData adds to each list right after creating it, so no list here is empty.
    /// </summary>
    private static Dictionary<int, List<int>> unlockDic = new Dictionary<int, List<int>>();
    /// <summary>
    /// Maps a dungeon's belongto_id to the special dungeon attached to it; the hard map below works
    /// the same way for hard dungeons.
    /// </summary>
    private static Dictionary<int, int> specialMapDict = new Dictionary<int, int>();
    private static Dictionary<int, int> hardMapDict = new Dictionary<int, int>();

    /// <summary>
    /// Star-award thresholds already claimed; only entries set to true are persisted.
    /// </summary>
    private static Dictionary<int, bool> starAwardDic = new Dictionary<int, bool>();
    private static Dictionary<int, FirstPassAward> firstPassAwardDic = new Dictionary<int, FirstPassAward>();

    /// <summary>
    /// Does not create anything: it hands back the manager object held by UserData.
    /// </summary>
    public static DungeonDataManager instance
    {
        get { return UserData.instance.m_dungeonMng; }
    }

    private GlobalDef.DungeonDiffType m_diffType = GlobalDef.DungeonDiffType.NORAML;
    private ObscuredInt mLastDungeonID;
    public ObscuredInt lastDungeonID { get { return mLastDungeonID; } set { mLastDungeonID = value; } }
    private bool mFirstShowSpecial;
    public bool bFirstShowSpecial { get { return mFirstShowSpecial; } set { mFirstShowSpecial = value; } }
    private bool mFirstShowHard;
    public bool bFirstShowHard { get { return mFirstShowHard; } set { mFirstShowHard = value; } }

    /// <summary>
    /// Star totals keyed by difficulty as an int. parseArrData rebuilds them from saved flags, so
    /// they are not stored themselves.
    /// </summary>
    private Dictionary<int, ObscuredInt> m_nTotalStar = new Dictionary<int, ObscuredInt>();
    private bool mIsDirty;
    public bool isDirty { get { return mIsDirty; } set { mIsDirty = value; } }

    private bool mMapActive;
    public bool bMapActive { get { return mMapActive; } set { mMapActive = value; } }

    private long requestGetCollectionInfoTime;
    public bool bCurDungeonWin;
    public bool bFirstPassCurDungeon;
    private int mCurLoseDungeonID;
    private int mCurLoseDungeonCount;

    private UIDungeonMap3D mUIMng;
    public UIDungeonMap3D uiMng { get { return mUIMng; } set { mUIMng = value; } }

    public DungeonDataManager()
    {
        // The constructor resets static state too: LoadAllData clears and refills every static
        // dictionary, then the starting dungeon is marked unlocked.
        lastDungeonID = 360001;
        isDirty = true;
        isStarAwardDirty = true;
        bFirstShowSpecial = true;
     	bFirstShowHard = true;
        LoadAllData();
        GetStaticData((int)lastDungeonID).unlock = true;
    }

    //current difficulty type 
    public GlobalDef.DungeonDiffType diffType 
    {
        get
        {
            return m_diffType;
        }
        // Changing difficulty raises isDirty so listeners know to refresh.
        set
        {
            isDirty = true;
            m_diffType = value;
        }
    }

    //total star of all difficulty
    public int GetTotalStar()
    {
        int total = GetNormalTotalStar() + GetSpecialTotalStar() + GetHardTotalStar();
        return total;
    }

    // get by difficulty type
    public int GetTotalStar(int _diffType)
    {
        // A missing difficulty is inserted with 0, so this getter adds an entry on first read.
        if (m_nTotalStar.ContainsKey(_diffType))
            return (int)(m_nTotalStar[_diffType]);
        else
        {
            m_nTotalStar.Add(_diffType, 0);
            return 0;
        }
    }
    public void SetTotalStar(int _diffType, int _nTotal)
    {
        if (m_nTotalStar.ContainsKey(_diffType))
            m_nTotalStar[_diffType] = _nTotal;
        else
            m_nTotalStar.Add(_diffType, _nTotal);
    }

    public void AddStar(int _diffType, int _nAdd)
    {
        if (m_nTotalStar.ContainsKey(_diffType))
            m_nTotalStar[_diffType] += _nAdd;
        else
            m_nTotalStar.Add(_diffType, _nAdd);
    }

    public int GetNormalTotalStar()
    {
        // Reads the total stored under key 1; the special and hard variants below read keys 2 and
        // 3.
        return GetTotalStar(1);
    }


    public int GetSpecialTotalStar()
    {
        return GetTotalStar(2);
    }

    public int GetHardTotalStar()
    {
        return GetTotalStar(3);
    }

    /// <summary>
    /// Counts hard dungeons (one per belongto_id entry) whose best record is 3 stars.
    /// </summary>
    public int GetCountHard3Star()
    {
        int _count = 0;
        foreach (var hard in hardMapDict)
        {
            var _data = GetStaticData(hard.Value);
            if (_data.star == 3)
                ++_count;
        }
        return _count;
    }


    #region Static ResMng Logic

	/// <summary>
	/// Maximum stars obtainable, recomputed by LoadAllData as 3 per normal, special or hard
	/// dungeon.
	/// </summary>
	public static int allStarNum { get; set; }
    /// <summary>
    /// Returns the cached entry, or builds one with parseData and caches it. Later calls therefore
    /// return the same object, and edits to it persist.
    /// </summary>
    public static DungeonData GetStaticData(int templateID)
    {
        if (dungeonDic.ContainsKey(templateID))
        {
            return dungeonDic[templateID];
        }

        var _data = new DungeonData();
        _data.parseData(templateID);
        dungeonDic.Add(templateID, _data);
        return _data;
    }

    public static bool IsCompleteCurLevel()
    {
        return GetStaticData(LevelData.curDungeonId).IsPassed();
    }

    #endregion

    #region Serialize Logic

    /// <summary>
    /// Writes the last dungeon ID as a string, every cached dungeon as a 6-int record, the claimed
    /// star-award thresholds and three flags. It then calls GlobalFunc.SaveData.
    /// </summary>
    public void saveData()
    {
        PlayerPrefsX.SetString(UserDataDef.UserProName[43], lastDungeonID.ToString());
        PlayerPrefsX.SetIntArray(UserDataDef.UserProName[42], serializeArrData(dungeonDic));
        PlayerPrefsX.SetIntArray(UserDataDef.UserProName[44], serializeStarAwardArrData(starAwardDic));
        PlayerPrefsX.SetBool(UserDataDef.UserProName[47], bFirstShowSpecial);
        PlayerPrefsX.SetBool(UserDataDef.UserProName[48], bFirstShowHard);
        PlayerPrefsX.SetBool(UserDataDef.UserProName[49], bDailyCollectionTaken);
        GlobalFunc.SaveData();
    }

    public void readData()
    {	
        // read lastDungeonID
        try
        {
            // A value that Convert.ToInt32 cannot parse throws; the empty catch below then keeps
            // whatever lastDungeonID already held.
            if (PlayerPrefsX.hasKey(UserDataDef.UserProName[43]))
            {
                string lastID = PlayerPrefsX.GetString(UserDataDef.UserProName[43], string.Empty);
                if (!string.IsNullOrEmpty(lastID))
                {
                    lastDungeonID = Convert.ToInt32(lastID);
                }
            }
           
        }
        catch (Exception)
        {
            
        }

        // Read without a key check; parseArrData ignores arrays of length 0 or 1, which leaves the
        // dungeon cache as loaded.
        int[] data = PlayerPrefsX.GetIntArray(UserDataDef.UserProName[42]);
        parseArrData(data, dungeonDic);

        if (PlayerPrefsX.hasKey(UserDataDef.UserProName[44]))
        {
            int[] data1 = PlayerPrefsX.GetIntArray(UserDataDef.UserProName[44]);
            parseStarAwardArrData(data1, starAwardDic);
        }

        // Missing keys fall back to the constructor's defaults: both first-show flags true and the
        // daily collection not yet taken.
        if (PlayerPrefsX.hasKey(UserDataDef.UserProName[47]))
        {
            bFirstShowSpecial = PlayerPrefsX.GetBool(UserDataDef.UserProName[47]);
        }
        else
        {
            bFirstShowSpecial = true;
        }

        if (PlayerPrefsX.hasKey(UserDataDef.UserProName[48]))
        {
            bFirstShowHard = PlayerPrefsX.GetBool(UserDataDef.UserProName[48]);
        }
        else
        {
            bFirstShowHard = true;
        }

        if (PlayerPrefsX.hasKey(UserDataDef.UserProName[49]))
        {
            bDailyCollectionTaken = PlayerPrefsX.GetBool(UserDataDef.UserProName[49]);
        }
        else
        {
            bDailyCollectionTaken = false;
        }

        // Both dirty flags are raised so any view re-reads the freshly loaded state.
        isDirty = true;
        isStarAwardDirty = true;
    }

    /// <summary>
    /// Shared scratch buffer for the serialize and parse methods below; the serializers return
    /// ToArray copies, so callers never hold this list.
    /// </summary>
    List<int> data = new List<int>();
    /// <summary>
    /// Emits six ints per dungeon in dictionary order: ID, best star count, unlock flag as 0/1,
    /// then the three per-star flags as 0/1.
    /// </summary>
    public int[] serializeArrData(Dictionary<int, DungeonData> dict)
    {
        data.Clear();
        foreach (var kv in dict)
        {
            data.Add(kv.Key);
            data.Add((int)kv.Value.star);
            data.Add(kv.Value.unlock == true ? 1 : 0);
            for (int i = 0; i < 3; i++)
            {
                data.Add(kv.Value.starLst[i] == true ? 1 : 0);
            }
        }

        return data.ToArray();
    }

    /// <summary>
    /// Rebuilds both the dungeon records and the star totals. m_nTotalStar is cleared before the
    /// length check, so a too-short array still zeroes the totals while leaving the dictionary
    /// alone.
    /// </summary>
    public bool parseArrData(int[] arr, Dictionary<int, DungeonData> dict)
    {
        m_nTotalStar.Clear();
        int i = 0;

        if (arr.Length <= 1)
            return false;

        data.Clear();
        // Clearing the cache drops the parsed table data, but GetStaticData re-creates each entry
        // as it is read below. Dungeons missing from the save are then rebuilt only on demand.
        dict.Clear();

        for (i = 0; i < arr.Length; ++i)
        {
            data.Add(arr[i]);
        }

        int count = 0;
        int starNum = 0;
        // Trailing ints that do not fill a whole record are ignored by the integer division.
        int num = data.Count / 6; // id,star,unlock 3 times star

        for (i = 0; i < num; ++i)
        {
            // Example record [360001, 2, 1, 1, 1, 0]: best star 2, unlocked, flags
            // true/true/false. The loop below adds 2 to that dungeon's difficulty total.
            int resId = data[count++];
            var res = GetStaticData(resId);

            res.star = data[count++];
            var unlock = data[count++];
            res.unlock = unlock == 1;

            starNum = 0;
            for (int j = 0; j < 3; ++j)
            {
                int starb = data[count++];
                res.starLst[j] = starb == 1;
                starNum += (starb == 1 ? 1 : 0);
            }

            // Totals are summed from the per-star flags, not from the stored best-star value.
            AddStar(res.difficulty_type, starNum);
        }

        return true;
    }
    
    /// <summary>
    /// Only claimed thresholds are written, as a plain list of their keys.
    /// </summary>
    public int[] serializeStarAwardArrData(Dictionary<int, bool> dict)
    {
        data.Clear();

        foreach (var kv in dict)
        {
            if (kv.Value)
            {
                data.Add(kv.Key);
            }
            
        }
        return data.ToArray();
    }

    /// <summary>
    /// Every ID read back is marked as claimed. An empty array returns false and keeps the current
    /// dictionary. A repeated ID makes Dictionary.Add throw.
    /// </summary>
    public bool parseStarAwardArrData(int[] arr, Dictionary<int, bool> dict)
    {
        int i = 0;
        if (arr.Length < 1)
            return false;

        dict.Clear();

        for (i = 0; i < arr.Length; ++i)
        {
            int id = arr[i];

            dict.Add(id, true);
        }

        return true;
    }
    #endregion

    /// <summary>
    /// Clears and rebuilds all static lookup tables from the StaticDungeon rows; column 0 of each
    /// row must parse as an int or int.Parse throws.
    /// </summary>
    public static void LoadAllData()
    {
        dungeonDic.Clear();
        unlockDic.Clear();
        specialMapDict.Clear();
        hardMapDict.Clear();
		allStarNum = 0;

        int num = StaticDungeon.Instance().num();
        var data = StaticDungeon.Instance().getDataArray();
        for (int i = 0; i < num; i++)
        {
            var _dataID = int.Parse(data[i, 0]);
            var _data = GetStaticData(_dataID);

            // Special dungeons are reached through their belongto_id rather than the unlock chain.
            if (_data.difficulty_type == (int)GlobalDef.DungeonDiffType.SPECIAL)
            {
                if (specialMapDict.ContainsKey(_data.belongto_id) == true)
                {
                    // A second special dungeon on the same belongto_id is logged and replaces the
                    // first.
                    Debug.LogError("dungeon belong to id error   " + _dataID);
                    specialMapDict[_data.belongto_id] = _dataID;
                }
                else
                {
                    specialMapDict.Add(_data.belongto_id, _dataID);
                }
				//特殊关卡星星
                allStarNum += 3;
            }
            else if (_data.difficulty_type == (int)GlobalDef.DungeonDiffType.HARD)
            {
                // Hard dungeons join the unlock chain of their linkeddg and are also indexed by
                // belongto_id for GetHardDungeonId.
                var list = GetUnlockListByLinkedID(_data.linkeddg);
                list.Add(_dataID);

                if (hardMapDict.ContainsKey(_data.belongto_id) == true)
                {
                    Debug.LogError("dungeon belong to id error   " + _dataID);
                    hardMapDict[_data.belongto_id] = _dataID;
                }
                else
                {
                    hardMapDict.Add(_data.belongto_id, _dataID);
                }
				//hard关卡星星
                allStarNum += 3;
            }
            else if (_data.difficulty_type == (int)GlobalDef.DungeonDiffType.NORAML)
            {
                var list = GetUnlockListByLinkedID(_data.linkeddg);

                list.Add(_dataID);
				//正常关卡星星
                allStarNum += 3;
            }
        }
    }

    /// <summary>
    /// Returns the successor list for a prerequisite ID, creating and registering an empty one on
    /// first use so callers can add to it directly.
    /// </summary>
    private static List<int> GetUnlockListByLinkedID(int _linkedID)
    {
        //解锁 linkdg的关卡ID
        if (unlockDic.ContainsKey(_linkedID) == true)
        {
            return unlockDic[_linkedID];
        }

        var list = new List<int>();
        unlockDic.Add(_linkedID, list);
        return list;
    }

    //解锁这个关卡对应关卡
    public void UnlockDungeon(int _preDungeonID)
    {
        if (unlockDic.ContainsKey(_preDungeonID) == true)
        {
            var list = unlockDic[_preDungeonID];

            for (int i = 0; i < list.Count; i++)
            {
                var _data = GetStaticData(list[i]);
                if (_data.unlock == false)
                {
                    _data.unlock = true;
                    if (unlockDic.ContainsKey(list[i]) == true)
                    {
                        lastDungeonID = list[i];
                    }
                }
            }
        }

        // This ID pair is special-cased outside the unlock lists.
        if (_preDungeonID == 360099)
        {
            lastDungeonID = 360100;
        }

        // Completing a dungeon that has a special dungeon attached (by belongto_id) unlocks that
        // special dungeon as well.
        if (specialMapDict.ContainsKey(_preDungeonID) == true)
        {
            //解锁 特殊
            var _specialID = specialMapDict[_preDungeonID];
            var _data = GetStaticData(_specialID);
            _data.unlock = true;
        }
    }


    //设置记载星的条件
    public void SetDungeonStar(int dungeonID, List<bool> starLst)
    {
        int num = 0;
        var _data = GetStaticData(dungeonID);
        for (int i = 0; i < starLst.Count; i++)
        {
            _data.starLst[i] = _data.starLst[i] || starLst[i];
            num += _data.starLst[i] == true ? 1 : 0;
        }

        // True only when the dungeon had no stars before and the merged result has at least one.
        bFirstPassCurDungeon = (int)_data.star == 0 && num > 0;

        // The first clear of this dungeon sets the RESOURCE bit in functionClose once and saves it
        // immediately, so the change survives even without a later saveData.
        if ((int)_data.star == 0 && num > 0 && dungeonID == 360001)
        {
            int fc = UserData.instance.functionClose;
            if ((fc & (1 << (int)GlobalDef.FunctionCloseIndex.RESOURCE)) == 0)
            {
                fc |= (1 << (int)GlobalDef.FunctionCloseIndex.RESOURCE);
                UserData.instance.functionClose = fc;
                PlayerPrefsX.SetInt(UserDataDef.UserProName[81], fc);
                GlobalFunc.SaveData();
            }
        }

        //损存最大记录
        if ((int)_data.star < num)
        {
            AddStar(_data.difficulty_type, num - _data.star);
            _data.star = num;
        }

        // Counted on every 3-star normal result, including repeats of an already full dungeon.
        if (num == 3 && _data.difficulty_type == (int)GlobalDef.DungeonDiffType.NORAML)
        {
            DataStatistics.instance.AddRecord("fullStarMission", 1);
        }

		if (_data.difficulty_type == (int)GlobalDef.DungeonDiffType.SPECIAL)
        {
            // Clearing a special dungeon changes the collection totals, so the next
            // GetCollectionInfoRequest sends immediately.
            bLocalCollectionInfoChanged = true;
		}
    }

    /// <summary>
    /// Random.Range with int arguments excludes the upper bound, giving 1 to 3 stars; the first
    /// that many flags are set. Star totals are not updated here.
    /// </summary>
    public void SetRandomStar(int dungeonID)
    {
        var _data = GetStaticData(dungeonID);

        _data.star = UnityEngine.Random.Range(1, 4);
        
        for (int i = 0; i < _data.starLst.Count; i++)
        {
            _data.starLst[i] = i < (int)_data.star;
        }
    }
   
    /// <summary>
    /// If every normal dungeon except 360100 is already unlocked, all normal and special dungeons
    /// get 3 stars and the totals are rebuilt. Otherwise normal dungeons get random stars and
    /// special ones are unlocked without stars. Hard dungeons are left as they are either way.
    /// </summary>
    public void UnlockAllDungeon()
    {
        if (IsAllDungeonUnlocked() == true)
        {
            m_nTotalStar.Clear();
            foreach (var _data in dungeonDic.Values)
            {
                if (_data.difficulty_type == (int)GlobalDef.DungeonDiffType.NORAML
                    || _data.difficulty_type == (int)GlobalDef.DungeonDiffType.SPECIAL)
                {
                    _data.unlock = true;
                    _data.star = 3;
                    for (int i = 0; i < _data.starLst.Count; i++)
                    {
                        _data.starLst[i] = true;
                    }

					AddStar(_data.difficulty_type, _data.star);

                    bLocalCollectionInfoChanged = true;
                }
            }
            isDirty = true;
        }
        else
        {
            lastDungeonID = 360100;
            m_nTotalStar.Clear();

            // In this branch only normal dungeons feed AddStar, so the rebuilt totals exclude
            // special and hard stars.
            foreach (var _data in dungeonDic.Values)
            {
                // 360100 is unlocked with 0 stars, but its per-star flags keep their previous
                // values.
                if (_data.templateID == 360100)
                {
                    _data.unlock = true;
                    _data.star = 0;
                }
                else
					if (_data.difficulty_type == (int)GlobalDef.DungeonDiffType.NORAML)
                    {
                        _data.unlock = true;
                        SetRandomStar(_data.templateID);
                        AddStar(_data.difficulty_type, _data.star);
                    }
                    else if (_data.difficulty_type == (int)GlobalDef.DungeonDiffType.SPECIAL)
                    {
                        if (_data.templateID != 360220)
                        {
                            _data.unlock = true;
                            bLocalCollectionInfoChanged = true;
                        }
                    }
            }
            isDirty = true;
        }
    }

    /// <summary>
    /// Checks normal dungeons only and ignores 360100; returns true if the cache holds none.
    /// </summary>
    private bool IsAllDungeonUnlocked()
    {
        bool isUnlockAll = true;
        foreach (var _data in dungeonDic.Values)
        {
            if (_data.unlock == false
                && _data.difficulty_type == (int)GlobalDef.DungeonDiffType.NORAML
				&& _data.templateID != 360100)
            {
                isUnlockAll = false;
                break;
            }
        }
        return isUnlockAll;
    }

    /// <summary>
    /// Returns progress to the same state the constructor starts from: everything locked, no stars,
    /// and only 360001 unlocked.
    /// </summary>
    public void LockAllDungeon()
    {
        foreach (var _data in dungeonDic.Values)
        {
            _data.unlock = false;
            _data.star = 0;
            for (int i = 0; i < _data.starLst.Count; i++)
            {
                _data.starLst[i] = false;
            }
        }
        m_nTotalStar.Clear();
        lastDungeonID = 360001;
        isDirty = true;
        GetStaticData((int)lastDungeonID).unlock = true;
    }

    /// <summary>
    /// Counts unlocked dungeons of every difficulty: the out value counts those with at least one
    /// star, and the return value those with 3.
    /// </summary>
    public int GetFullStarUnlockDungeonCount(out int complete)
    {
        int full = 0;
        complete = 0;
        foreach (var data in dungeonDic.Values)
        {
            if (data.unlock == true)
            {
                if (data.star > 0)
                    complete++;
                if (data.star == 3)
                    full++;
            }

        }
        return full;
    }

    /// <summary>
    /// Non-normal dungeons are positioned at the normal dungeon they belong to. Without a UI
    /// manager the result is Vector3.zero. The UI position is passed to ScreenToWorldPoint as
    /// screen coordinates.
    /// </summary>
    public Vector3 GetDungeonWorldPosInUICamera(int dungeonID)
    {
        Vector3 worldPos = Vector3.zero;

        if (uiMng != null)
        {
            var _data = GetStaticData(dungeonID);

            if (_data.difficulty_type != (int)GlobalDef.DungeonDiffType.NORAML)
                dungeonID = _data.belongto_id;

            Vector3 uiPos = uiMng.GetDungeonPosInUI(dungeonID);

            worldPos = UICamera.mainCamera.ScreenToWorldPoint(uiPos);
        }


        return worldPos;
    }

    /// <summary>
    /// Like the position lookup, a click on a non-normal dungeon is forwarded as its belongto_id.
    /// </summary>
    public void OnClickDungeon(int dungeonID)
    {
        if (uiMng != null)
        {
            var _data = GetStaticData(dungeonID);

            if (_data.difficulty_type != (int)GlobalDef.DungeonDiffType.NORAML)
                dungeonID = _data.belongto_id;

            uiMng.OnClickDungeon(dungeonID);
        }
    }

    /// <summary>
    /// Counts unlocked normal dungeons, leaving out the two listed template IDs.
    /// </summary>
    public int GetUnlockDungeonCount()
    {
        int unlock = 0;
        foreach (var data in dungeonDic.Values)
        {
            if (data.unlock
                && data.templateID != 399101
                && data.templateID != 399001
                && data.difficulty_type == (int)GlobalDef.DungeonDiffType.NORAML)
            {
                unlock++;
            }
        }
        return unlock;
    }

    // FirstPassAward
	public static FirstPassAward GetFirstPassAward(int dungeonID)
    {
        if (firstPassAwardDic.ContainsKey(dungeonID))
        {
            return firstPassAwardDic[dungeonID];
        }
        else
        {
            if (FirstPassAward.HasFirstPassAward(dungeonID))
            {
                var _data = new FirstPassAward();
                _data.parseData(dungeonID);
                firstPassAwardDic.Add(dungeonID, _data);
                return _data;
            }
            else
            {
                return null;
            }
        }
    }

    #region star award logic

    public bool isStarAwardDirty { get; set; }
    public bool HasStarAwardTaken(int nStar)
    {
        if (starAwardDic.ContainsKey(nStar))
        {
            return starAwardDic[nStar];
        }

        return false;
    }

    /// <summary>
    /// The claim is recorded and saved before anything is granted. The two reward slots are then
    /// read from the StaticStar_award row keyed by nStar and granted in order.
    /// </summary>
    public void TakeStarAward(int nStar)
    {
        if (starAwardDic.ContainsKey(nStar))
        {
            starAwardDic[nStar] = true;
        }
        else
        {
            starAwardDic.Add(nStar, true);
        }

        saveData();

        int awardType1 = StaticStar_award.Instance().getInt(nStar, "awardtype1");
        int awardID1 = StaticStar_award.Instance().getInt(nStar, "awardid1");
        int awardNum1 = StaticStar_award.Instance().getInt(nStar, "awardcount1");
        GetStarAward(awardType1, awardID1, awardNum1);

        int awardType2 = StaticStar_award.Instance().getInt(nStar, "awardtype2");
        int awardID2 = StaticStar_award.Instance().getInt(nStar, "awardid2");
        int awardNum2 = StaticStar_award.Instance().getInt(nStar, "awardcount2");
        GetStarAward(awardType2, awardID2, awardNum2);

        isStarAwardDirty = true;
    }

    /// <summary>
    /// Applies one reward slot by type; slots with a non-positive count, or a non-positive ID where
    /// one is needed, grant nothing. Each grant saves its own bag or hero data.
    /// </summary>
    private void GetStarAward(int _type, int _id, int _num)
    {
        switch (_type)
        {
            case (int)GlobalDef.AwardType.EQUIP:
                // One equipment item is added whatever _num is; the count only needs to be
                // positive.
                if (_id > 0 && _num > 0)
                {
                    var _equipmentBag = BagManager.instance.getEquipmentBag();
                    EquipmentItem _equip = new EquipmentItem(new LocalEquipData(_id));
                    _equipmentBag.AddItem(_equip);
                    BagManager.instance.saveByType((int)GlobalDef.MenuIndex.BAG_EQUIP);
                }
                break;

            case (int)GlobalDef.AwardType.MATERIAL:
                if (_id > 0 && _num > 0)
                {
                    var _matBag = BagManager.instance.getMaterialBag();
                    EquipMatItem _mat = new EquipMatItem(_id, _num);
                    _matBag.addItem(_mat, UDStatistics.DataKey.ItemByLevel);
                    BagManager.instance.saveByType((int)GlobalDef.MenuIndex.BAG_MATERIAL);
                }
                break;

            case (int)GlobalDef.AwardType.SKILLPOTION:
                break;

            case (int)GlobalDef.AwardType.DIAMAND:
                if (_num > 0)
                {
                    UserData.instance.addMoney(GlobalDef.MoneyType.DIAMOND, _num, UDStatistics.DataKey.GemByOther);
                }
                break;

            case (int)GlobalDef.AwardType.GENERAL:
                if (_id > 0 && _num > 0)
                {
                    var _heroMng = HeroManager.instance;
                    // A general reward draws the given hero once per unit of _num, then saves
                    // once.
                    for (int i = 0; i < _num; i++)
                    {
                        _heroMng.DrawOneGeneral(_id);
                    }
                    _heroMng.saveGeneralHero();
                }
                break;

            case (int)GlobalDef.AwardType.GOLD:
                if (_num > 0)
                {
                    var _dataKey = UDStatistics.DataKey.GoldByLevel;
                    // Gold is recorded under the endless statistic when the current level is
                    // endless.
                    if (LevelData.levelType == GlobalDef.LevelType.Endless)
                        _dataKey = UDStatistics.DataKey.GoldByEndless;
                    UserData.instance.addMoney(GlobalDef.MoneyType.GOLD, _num, _dataKey);
                }
                break;

            case (int)GlobalDef.AwardType.SOUL:
                break;

            case (int)GlobalDef.AwardType.EXP:
                if (_num > 0)
                {
                    // Experience goes to the main hero and, if one exists, also to the general
                    // hero.
                    var _heroData = HeroManager.instance.getMainHero();
                    _heroData.exp += _num;
                    HeroManager.instance.saveMainHero();
                    var _generalData = HeroManager.instance.getGeneralHero();
                    if (_generalData != null)
                        _generalData.exp += _num;
                    HeroManager.instance.saveGeneralHero();
                }
                break;

            default:
                break;
        }
    }
    #endregion

    #region star debug

    public int GetNearestFirstAwardDungeon()
    {
        int _id = GetNearest((int)lastDungeonID);
        return _id;
    }

    /// <summary>
    /// Follows the first successor in the unlock chain until it reaches a dungeon whose first-pass
    /// award text is not "0". If the chain ends first, the last ID reached is returned. Lists in
    /// unlockDic are never empty, so list[0] is always present.
    /// </summary>
    int GetNearest(int _id)
    {
        var _first = GetFirstPassAward(_id);
        if (_first != null && _first.contentTxt != "0")
        {
            return _id;
        }

        if (unlockDic.ContainsKey(_id))
        {
            var list = unlockDic[_id];
            int _id1 = list[0];
            return GetNearest(_id1);
        }

        return _id;
    }

    #endregion


    /// <summary>
    /// Returns -1 when no special dungeon is attached to the given belongto_id.
    /// </summary>
    public static int GetSpecialDungeonId(int _id)
    {
        if (specialMapDict.ContainsKey(_id))
        {
            return specialMapDict[_id];
        }

        return -1;
    }

    public bool IsCurDungeonNormal()
    {
        var data = GetStaticData(LevelData.curDungeonId);
        return data.difficulty_type == (int)GlobalDef.DungeonDiffType.NORAML;
    }

    public bool IsCurDungeonSpecial()
    {
        var data = GetStaticData(LevelData.curDungeonId);
        return data.difficulty_type == (int)GlobalDef.DungeonDiffType.SPECIAL;
    }

    public bool IsCurDungeonHard()
    {
        var data = GetStaticData(LevelData.curDungeonId);
        return data.difficulty_type == (int)GlobalDef.DungeonDiffType.HARD;
    }

    public void ResetDaily()
    {
        bDailyCollectionTaken = false;
        saveData();
    }

    List<DungeonCollectionData> m_totalCollectionData = new List<DungeonCollectionData>();

    /// <summary>
    /// With networking on, the totals include the server's extra rewards from yesterday; otherwise
    /// only the local special-dungeon rewards.
    /// </summary>
    public List<DungeonCollectionData> GetTotalCollectionData()
    {
        if(GlobalData.bEnableNetwork)
            return GetServerTotalCollectionData();

        return GetLocalTotalCollectionData();
    }

    /// <summary>
    /// Rebuilds three reward slots in a list shared with GetServerTotalCollectionData. Type and
    /// template ID are copied from each special dungeon in turn, so the values left are those of
    /// the last one enumerated. Counts are summed over passed dungeons only.
    /// </summary>
    public List<DungeonCollectionData> GetLocalTotalCollectionData()
    {
        m_totalCollectionData.Clear();
        DungeonCollectionData _data1 = new DungeonCollectionData();
        m_totalCollectionData.Add(_data1);
        DungeonCollectionData _data2 = new DungeonCollectionData();
        m_totalCollectionData.Add(_data2);
        DungeonCollectionData _data3 = new DungeonCollectionData();
        m_totalCollectionData.Add(_data3);

        foreach (var _data in specialMapDict)
        {
            var st = GetStaticData(_data.Value);
            _data1.m_type = st.collect_reward_type1;
            _data1.m_templateID = st.collect_reward_id1;
            _data2.m_type = st.collect_reward_type2;
            _data2.m_templateID = st.collect_reward_id2;
            _data3.m_type = st.collect_reward_type3;
            _data3.m_templateID = st.collect_reward_id3;

            if (st.IsPassed())
            {
                _data1.m_num += st.collect_reward_num1;
                _data2.m_num += st.collect_reward_num2;
                _data3.m_num += st.collect_reward_num3;
            }
        }

        return m_totalCollectionData;
    }

    public int GetPassedSpecialDungeonNum()
    {
        int _num = 0;
        foreach (var _data in specialMapDict)
        {
            var st = GetStaticData(_data.Value);

            if (st.IsPassed())
            {
                ++_num;
            }
        }

        return _num;
    }

    List<int> tmpListData = new List<int>();
    /// <summary>
    /// Returns a shared list that the next call clears and refills, so callers must copy it if they
    /// keep it.
    /// </summary>
    public List<int> GetPassedSpecialDungeons()
    {
        tmpListData.Clear();
        foreach (var _data in specialMapDict)
        {
            var st = GetStaticData(_data.Value);

            if (st.IsPassed())
            {
                tmpListData.Add(_data.Value);
            }
        }

        return tmpListData;
    }


    /// <summary>
    /// Grants the local totals at most once until ResetDaily clears the flag, then saves the flag.
    /// </summary>
    public void TakeLocalDungeonDailyCollection()
    {
        if (!bDailyCollectionTaken)
        {
            bDailyCollectionTaken = true;
            var _list = GetLocalTotalCollectionData();
            for (int i = 0; i < _list.Count; ++i)
            {
                TakeCollectionData(_list[i]);
            }
            saveData();
        }
    }

    /// <summary>
    /// Returns true when the cache holds no dungeon of that difficulty.
    /// </summary>
    static bool IsAllDungeonPassed(GlobalDef.DungeonDiffType dT)
    {
        bool isPassted = true;
        foreach (var _data in dungeonDic.Values)
        {
            if ((int)dT == _data.difficulty_type && _data.IsPassed() == false)
            {
                isPassted = false;
                break;
            }
        }
        return isPassted;
    }

    public static bool IsAllNormalDungeonPassed()
    {
        return IsAllDungeonPassed(GlobalDef.DungeonDiffType.NORAML);
    }

    public static bool IsAllSpecialDungeonPassed()
    {
        return IsAllDungeonPassed(GlobalDef.DungeonDiffType.SPECIAL);
    }

    public static bool IsAllHardDungeonPassed()
    {
        return IsAllDungeonPassed(GlobalDef.DungeonDiffType.HARD);
    }

    #region Server

    /// <summary>
    /// Forces the next GetCollectionInfoRequest to send, both through the flag and by resetting the
    /// last-request time.
    /// </summary>
    public void OnPlunder()
    {
        bLocalCollectionInfoChanged = true;
        requestGetCollectionInfoTime = 0;
    }

    /// <summary>
    /// Starts true so the first request after construction is always sent.
    /// </summary>
    private bool bLocalCollectionInfoChanged = true;
    /// <summary>
    /// Sends a GET_INFO request when local data changed or when more than delta (default 600, in
    /// GlobalFunc.getNowTimestamp units) has passed since the last send. It returns whether it
    /// sent.
    /// </summary>
    public bool GetCollectionInfoRequest(int delta = 10 * 60, EventDelegate.Callback _cb = null)
    {
        bool _isSend = false;
        long now = GlobalFunc.getNowTimestamp();
        if (bLocalCollectionInfoChanged || now > requestGetCollectionInfoTime + delta)
        {
            bLocalCollectionInfoChanged = false;
            requestGetCollectionInfoTime = GlobalFunc.getNowTimestamp();
            HttpMsgHandler.SendDungeonCollection(GlobalDef.DungeonCollectionInfoType.GET_INFO, _cb);
            _isSend = true;
        }

        return _isSend;
    }

    public int defFail { get; set; }
    public int atkSuc { get; set; }

	public List<DungeonCollectionData> GetServerTodayExtraCollectionData()
    {
        return m_serverTodayExtraCollectionData;
    }

    private List<DungeonCollectionData> m_serverYestodayExtraCollectionData = new List<DungeonCollectionData>();
    private List<DungeonCollectionData> m_serverTodayExtraCollectionData = new List<DungeonCollectionData>();
    public void DecodeYestodayExtraCollectionData(List<CollectionAwardData> _data)
    {
        DecodeCollectionData(m_serverYestodayExtraCollectionData, _data);
    }

    public void DecodeTodayExtraCollectionData(List<CollectionAwardData> _data)
    {
        DecodeCollectionData(m_serverTodayExtraCollectionData, _data);
    }

    /// <summary>
    /// Replaces the list's contents, merging server entries that share a type and template ID into
    /// one.
    /// </summary>
    private void DecodeCollectionData(List<DungeonCollectionData> _list, List<CollectionAwardData> _data)
    {

        _list.Clear();
        for (int i = 0; i < _data.Count; ++i)
        {
            AddCollectionData(_list, _data[i].paramType, _data[i].paramId, _data[i].paramNum);
        }
    }

    /// <summary>
    /// Adds paramNum to an existing entry with the same type and template ID, or appends a new
    /// entry.
    /// </summary>
    private void AddCollectionData(List<DungeonCollectionData> _list, int paramType, int paramId, int paramNum)
    {
        bool _isFind = false;
        for (int i = 0; i < _list.Count; ++i)
        {
            var _item = _list[i];
            if (_item.m_type == paramType && _item.m_templateID == paramId)
            {
                _isFind = true;
                _item.m_num += paramNum;
                break;
            }
        }

        if (!_isFind)
        {
            DungeonCollectionData _data = new DungeonCollectionData();
            _data.m_templateID = paramId;
            _data.m_type = paramType;
            _data.m_num = paramNum;
            _list.Add(_data);
        }
    }

    /// <summary>
    /// Unlike the local version this does not check the flag first. It grants the local totals and
    /// yesterday's server extras, then saves.
    /// </summary>
    public void TakeServerDungeonDailyCollection()
    {
        bDailyCollectionTaken = true;
        var _list = GetLocalTotalCollectionData();
        int i = 0;
        for (i = 0; i < _list.Count; ++i)
        {
            TakeCollectionData(_list[i]);
        }

        for (i = 0; i < m_serverYestodayExtraCollectionData.Count; ++i)
        {
            TakeCollectionData(m_serverYestodayExtraCollectionData[i]);
        }
        saveData();
    }

    /// <summary>
    /// Only the three listed reward types are granted; any other type is logged and skipped.
    /// </summary>
    private void TakeCollectionData(DungeonCollectionData _data)
    {
        switch (_data.m_type)
        {
            case 6://GOLD
                UserData.instance.addMoney(GlobalDef.MoneyType.GOLD, _data.m_num, UDStatistics.DataKey.GoldByOther);
                break;
            case 4://DIA
                UserData.instance.addMoney(GlobalDef.MoneyType.DIAMOND, _data.m_num, UDStatistics.DataKey.GemByOther);
                break;
            case 2://MAT
                {
                    // The material item takes the collected count through haveNum before it is
                    // added to the bag.
                    BaseItem _cloneItem = (BaseItem)GlobalFunc.createItemByType((int)GlobalDef.MenuIndex.BAG_MATERIAL, _data.m_templateID);
                    _cloneItem.haveNum = _data.m_num;
                    BagStruct _curBag = BagManager.instance.getBagByType((int)GlobalDef.MenuIndex.BAG_MATERIAL);
                    _curBag.addItem(_cloneItem, UDStatistics.DataKey.ItemByOther);
                    BagManager.instance.saveByType((int)GlobalDef.MenuIndex.BAG_MATERIAL);
                    break;
                }
            default:
                Debug.LogError("Undefined collection type : " + _data.m_type);
                break;
        }
    }

    /// <summary>
    /// GetLocalTotalCollectionData refills this same shared list, so yesterday's extras are merged
    /// into the local slots by type and template ID. Example: a local gold slot of 500 plus an
    /// extra of 200 with the same template ID gives 700.
    /// </summary>
    public List<DungeonCollectionData> GetServerTotalCollectionData()
    {
        m_totalCollectionData.Clear();
        var localList = GetLocalTotalCollectionData();
        for (int i = 0; i < m_serverYestodayExtraCollectionData.Count; ++i)
        {
            var data = m_serverYestodayExtraCollectionData[i];
            AddCollectionData(m_totalCollectionData, data.m_type, data.m_templateID, data.m_num);
        }

        return m_totalCollectionData;
    }

    /// <summary>
    /// Returns the first entry of the given type, or null if there is none.
    /// </summary>
    public DungeonCollectionData GetCollectionDataByType(List<DungeonCollectionData> _list, int _type)
    {
        DungeonCollectionData _rslt = null;
        for(int i = 0; i < _list.Count; ++i)
        {
            if(_type == _list[i].m_type)
            {
                _rslt = _list[i];
                break;
            }
        }

        return _rslt;
    }
    #endregion

    public int curLoseDungeonCount { get { return mCurLoseDungeonCount; } }

    /// <summary>
    /// Counts consecutive losses on one dungeon: another loss on the same ID increments the count,
    /// and a loss elsewhere restarts it at 1.
    /// </summary>
    public void AddDungeonLose()
    {
        bCurDungeonWin = false;
        UDStatistics.instance.AddGlobalData(UDStatistics.DataKey.PVEBattleLose, 1);

        if (mCurLoseDungeonID == LevelData.curDungeonId)
            mCurLoseDungeonCount++;
        else
        {
            mCurLoseDungeonID = LevelData.curDungeonId;
            mCurLoseDungeonCount = 1;
        }
    }

    /// <summary>
    /// Special difficulty becomes available once dungeon 360020 is passed.
    /// </summary>
    public static bool IsSpecialEnabled()
    {
        var dungeon = GetStaticData(360020);
        return dungeon.IsPassed();
    }

    public static bool IsHardEnabled()
    {
        return IsAllSpecialDungeonPassed();
    }

    /// <summary>
    /// Looks up the hard dungeon by its belongto_id; returns -1 when none exists.
    /// </summary>
    public static int GetHardDungeonId(int _normalId)
    {
        if (hardMapDict.ContainsKey(_normalId))
        {
            return hardMapDict[_normalId];
        }
        
        return -1;
    }
}
