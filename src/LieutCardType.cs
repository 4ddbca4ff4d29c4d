/// <summary>
/// Two card groupings: HeroType at 0 and Camp at 1.
/// </summary>
public enum LieutCardType
{
    HeroType,
    Camp,
}
