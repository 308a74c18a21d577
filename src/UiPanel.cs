public enum UiPanel
{
    Intro,
    Menu,
    Game
}
