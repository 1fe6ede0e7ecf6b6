public enum StageMapTypes
{
    None
}
