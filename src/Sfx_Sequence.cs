public enum Sfx_Sequence
{
    Lava
}
