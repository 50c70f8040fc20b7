// Stand-in for the game's Android activity, which holds the interstitial ads, the sign-in, the
// Google+ button and the splash view: each method prints its call; no ad or sign-in service is reached.
namespace com.games.apps.main {

    public class MainPanelActivity {
        public static MainPanelActivity ctx;

        /// <summary>The ad interval that the ad server gave; 0 until the host sets it.</summary>
        public int interval;
        public bool finished;
        bool signedIn;

        public MainPanelActivity() { ctx = this; }

        static void Print(string method, params object[] args) {
            Console.WriteLine("MainPanelActivity." + method + "(" + string.Join(", ", args) + ")");
        }

        public void IntializeIntertital() { Print("IntializeIntertital"); }
        public void setBuildForGplay(string build) { Print("setBuildForGplay", build); }
        public void hideSplashView() { Print("hideSplashView"); }
        public void intailizeGPlusText(string color, string text, int size) { Print("intailizeGPlusText", color, text, size); }
        public void intailizeGPlusButton(int p1, int p2, int p3) { Print("intailizeGPlusButton", p1, p2, p3); }
        public void hideplusOneButton(bool hide) { Print("hideplusOneButton", hide); }
        public void set_AppId(string appId) { Print("set_AppId", appId); }
        public void hideAds(bool hide) { Print("hideAds", hide); }
        public void loadInterstital(bool alternate) { Print("loadInterstital", alternate); }

        public bool isLogin() {
            Print("isLogin");
            return signedIn;
        }

        public void onSignInButtonClicked() {
            Print("onSignInButtonClicked");
            signedIn = true;
        }

        public int getInterval() {
            Print("getInterval");
            return interval;
        }

        public void exit_Activity() {
            Print("exit_Activity");
            finished = true;
        }
    }
}
