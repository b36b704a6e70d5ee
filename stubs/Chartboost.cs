// Stand-in for the Chartboost ads service (ChartboostSDK). No ads can be shown here: each request
// is logged with its location. The SDK's enums stay in src/ChartboostSDK/EnumFields.cs.
namespace ChartboostSDK
{
    public class CBLocation
    {
        readonly string m_name;

        CBLocation(string name)
        {
            m_name = name;
        }

        public static readonly CBLocation Default = new CBLocation("Default");
        public static readonly CBLocation GameOver = new CBLocation("Game Over");

        public override string ToString()
        {
            return m_name;
        }
    }

    public static class Chartboost
    {
        public static void cacheMoreApps(CBLocation location)
        {
            UnityEngine.Debug.Log("Chartboost: cacheMoreApps at " + location);
        }

        public static void showMoreApps(CBLocation location)
        {
            UnityEngine.Debug.Log("Chartboost: showMoreApps at " + location);
        }

        public static void showInterstitial(CBLocation location)
        {
            UnityEngine.Debug.Log("Chartboost: showInterstitial at " + location);
        }
    }
}
