public enum WaveTypes
{
    None
}
