public enum MainAttackTypes
{
    None
}
