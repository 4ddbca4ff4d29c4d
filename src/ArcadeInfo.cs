/// <summary>
/// Plain value type that bundles a hero type, a weapon id, a fashion id and four skill ids.
/// </summary>
public struct ArcadeInfo
{
    public int hero_type;
    public int weapon_id;
    public int fashion_id;
    public int skill1_id;
    public int skill2_id;
    public int skill3_id;
    public int skill4_id;
}
