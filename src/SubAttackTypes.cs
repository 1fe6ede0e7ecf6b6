public enum SubAttackTypes
{
    None
}
