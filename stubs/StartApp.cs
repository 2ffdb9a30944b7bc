// Stand-in for the StartApp ad SDK: one back-press ad that is loaded, then shown once; no network.
namespace StartApp {
    public static class StartAppWrapper {
        static bool loaded;

        public static void loadAd() => loaded = true;

        public static bool onBackPressed(string gameObjectName) {
            if (!loaded) return false;
            loaded = false;
            UnityEngine.Debug.Log("StartApp back-press ad shown for " + gameObjectName);
            return true;
        }
    }
}
