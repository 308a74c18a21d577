namespace PribeNex
{
    public enum MT_AdProvider
    {
        UnityAds
    }
}
