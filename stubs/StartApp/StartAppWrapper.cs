// Stand-in for the StartApp ad SDK: no ad is shown; each call prints what it would do.
using System;

namespace StartApp
{
    public static class StartAppWrapper
    {
        public static void loadAd() { Console.WriteLine("ad: load"); }
        public static void showAd() { Console.WriteLine("ad: show full screen"); }

        /// <summary>No back ad here: the back key is never taken.</summary>
        public static bool onBackPressed(string gameObjectName)
        {
            Console.WriteLine("ad: back pressed on " + gameObjectName);
            return false;
        }
    }
}
