// Stand-in for the StartApp plug-in, which can't run here: an ad is readied, then shown once (logged).
using UnityEngine;

namespace StartApp
{
    public static class StartAppWrapper
    {
        internal static bool ready;

        public static void loadAd()
        {
            ready = true;
            Engine.Log.Add("StartApp ad readied");
        }

        public static void showAd()
        {
            if (ready)
                Engine.Log.Add("StartApp ad shown");
            ready = false;
        }
    }
}
