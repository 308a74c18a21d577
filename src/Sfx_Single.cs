public enum Sfx_Single
{
    HitGround,
    BreakBlock,
    Burned,
    GameOver,
    Run
}
