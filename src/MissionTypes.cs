public enum MissionTypes
{
    None
}
