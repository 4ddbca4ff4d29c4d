using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 街机模式：选的角色(StaticArcade_init 一行)、最高分及其关卡/复活/皮肤/分数等级，
/// 新纪录在上传成功前一直标记为待上传
/// </summary>
public class ArcadeManager
{
    public static readonly ArcadeManager instance = new ArcadeManager();
    // 街机关卡 (StaticDungeon type 18)
    public const int DUNGEON_ID = 399201;

    /// <summary>
    /// Obscured in memory and cast to int when written out.
    /// </summary>
    public ObscuredInt highScore = 0;
    public ObscuredInt reviveCount = 0;
    public ObscuredInt dungeon = 0;
    public ObscuredInt skinIndex = 0;
    public ObscuredInt scoreLevel = 0;
    public int selectIdx = 1;
    public bool needUpload;
    public HeroDataArcade player;

    string dataKey { get { return UserDataDef.UserProName[(int)GlobalDef.UserPro.PRO_ARCADE_DATA]; } }

    // 存成逗号分隔: 最高分,复活次数,关卡,皮肤,分数等级,选的角色,待上传
    public void LoadLocalData()
    {
        // Missing or unparsable fields read 0, so an empty save gives score 0, character 1 and no
        // pending upload.
        string[] arr = PlayerPrefsX.GetString(dataKey, string.Empty).Split(',');
        int[] v = new int[7];
        for (int i = 0; i < arr.Length && i < v.Length; i++)
            int.TryParse(arr[i], out v[i]);
        highScore = v[0];
        reviveCount = v[1];
        dungeon = v[2];
        skinIndex = v[3];
        scoreLevel = v[4];
        // Character index starts at 1. Zero or negative falls back to 1.
        selectIdx = v[5] > 0 ? v[5] : 1;
        needUpload = v[6] == 1;
        // Rebuilt from the loaded index, so StaticArcade_init must already be loaded.
        CreatePlayer();
    }

    public void SaveLocalData()
    {
        // Field order must match LoadLocalData.
        PlayerPrefsX.SetString(dataKey, string.Join(",", new string[] {
            ((int)highScore).ToString(), ((int)reviveCount).ToString(), ((int)dungeon).ToString(),
            ((int)skinIndex).ToString(), ((int)scoreLevel).ToString(), selectIdx.ToString(), needUpload ? "1" : "0" }));
    }

    // 街机角色只用表里的英雄，表里没有就用主角的模板
    void CreatePlayer()
    {
        player = new HeroDataArcade();
        player.selectIdx = selectIdx;
        int heroId = StaticArcade_init.Instance().getInt(selectIdx, "hero_type");
        // With no hero in the row, the main hero's template is used. If neither exists, parseData
        // isn't called.
        if (heroId <= 0)
        {
            HeroData mainHero = HeroManager.instance.getMainHero();
            heroId = mainHero != null ? (int)mainHero.templateID : 0;
        }
        if (heroId > 0)
            player.parseData(heroId);
        // 技能也只用表里的四个
        for (int i = 1; i <= 4; i++)
        {
            // Reads columns skill1_id to skill4_id. Non-positive ids are skipped.
            int skillId = StaticArcade_init.Instance().getInt(selectIdx, "skill" + i + "_id");
            if (skillId > 0)
                player.GetSkillManager().Add(new SkillItem(skillId));
        }
    }

    // 选角色界面选中第 idx 个街机角色
    public void Select(int idx)
    {
        selectIdx = idx;
        CreatePlayer();
        SaveLocalData();
    }

    // 一局结束: 破纪录时记下分数、分数等级(StaticArcade_score 里达到的最高一档)、层数和复活次数，存档并上传
    public void SetScore(int score, int floor, int revives)
    {
        // Equal or lower scores change nothing and send nothing.
        if (score <= highScore)
            return;
        highScore = score;
        dungeon = floor;
        reviveCount = revives;
        skinIndex = selectIdx;
        scoreLevel = 0;
        // Takes the highest id whose threshold is reached, whatever the order. Example: thresholds
        // 1:100, 2:500, 3:1000 and score 600 give level 2.
        foreach (int id in StaticArcade_score.Instance().allID)
            if (score >= StaticArcade_score.Instance().getInt(id, "score") && id > scoreLevel)
                scoreLevel = id;
        // Set and saved before sending, so the record stays pending until UploadSuccess.
        needUpload = true;
        SaveLocalData();
        HttpMsgHandler.SendArcadeUpdateData();
    }

    public void UploadSuccess()
    {
        needUpload = false;
        SaveLocalData();
    }
}
