namespace PribeNex
{
    public class AchievementProxyData
    {
    }
}
