public enum ObstacleCodes
{
    None
}
