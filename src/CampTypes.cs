/// <summary>
/// Camp types, with None as the only value this enum declares.
/// </summary>
public enum CampTypes
{
    None
}
