/// <summary>
/// Two-member enum: ClearCount is 0 and InputMode is 1.
/// </summary>
public enum ED_29
{
    ClearCount = 0,
    InputMode = 1,
}
