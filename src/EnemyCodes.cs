public enum EnemyCodes
{
    None
}
