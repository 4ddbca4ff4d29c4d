/// <summary>
/// One ranking entry holding player identity, score data and display fields, copied by value
/// because it is a struct.
/// </summary>
public struct ArcadeRankItem
{
    public int uid;
    public int rank;
    public string area;
    public string name;
    public int score;
    public int scoreLevel;
    public int cost;
    public int stage;
    public int skinId;
    public int vipLevel;
    public int head;
    public int frame;
}
