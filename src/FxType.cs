/// <summary>
/// Kinds of effect, telling apart a plain destruction by the player and by lava.
/// </summary>
public enum FxType
{
    None = 0,
    DestroyedByPlayer,
    DestroyedByLava
}
