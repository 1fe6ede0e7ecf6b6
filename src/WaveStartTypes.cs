public enum WaveStartTypes
{
    None
}
