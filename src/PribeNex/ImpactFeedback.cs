namespace PribeNex
{
    public enum ImpactFeedback
    {
        Light,
        Medium
    }
}
