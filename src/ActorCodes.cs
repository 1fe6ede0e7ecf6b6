/// <summary>
/// Actor codes, with None as the only value this enum declares.
/// </summary>
public enum ActorCodes
{
    None
}
