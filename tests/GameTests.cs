using com.games.apps.main;
using UnityEngine;
using Xunit;

// The script keeps static state, so each test starts from fresh state, and the tests of this one
// class run one after another.
public class GameTests {
    /// <summary>
    /// Creating it sets MainPanelActivity.ctx to this test's instance, and tests change its
    /// interval and read its finished flag.
    /// </summary>
    readonly MainPanelActivity activity = new MainPanelActivity();
    readonly StringWriter output = new StringWriter();

    public GameTests() {
        // A new temporary file per test means no stored key, such as the privacy choice, carries
        // over from another test.
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
        Engine.behaviours.Clear();
        Application.loadedLevelName = null;
        gamelogic_engine.full_ads_counter = 0;
        gamelogic_engine.show_fulladscounter = 0;
        gamelogic_engine.is_show_prompt = false;
        gamelogic_engine.is_active_menu = false;
        Console.SetOut(output);
    }

    static void Frames(int count) {
        for (int i = 0; i < count; i++) Engine.Frame();
    }

    /// <summary>
    /// Splitting the captured output on the call text gives n + 1 pieces for n matches.
    /// "hideAds(True)" counts only calls with that argument, while "loadInterstital" counts calls
    /// with either argument.
    /// </summary>
    int Calls(string call) { return output.ToString().Split("MainPanelActivity." + call).Length - 1; }

    static void Count() {
        gamelogic_engine.show_fulladscounter += 1;
        Engine.Frame();
    }

    /// <summary>
    /// Uses the first draw of that name from the previous frame, so the texture must have been
    /// drawn then, or First throws.
    /// </summary>
    static void Tap(string texture) {
        Rect r = GUI.drawn.First(d => d.name == texture).rect;
        Engine.Frame((r.x + r.width / 2, r.y + r.height / 2));
    }

    [Fact]
    public void FirstLaunchShowsThePrivacyPromptAndHidesTheSplashAfterOneSecond() {
        Program.Launch();
        Assert.Contains("privacy_policy_prompt.SetActive(True)", output.ToString());
        Assert.Equal(1, Calls("hideAds(True)"));
        Assert.Equal(1, Calls("onSignInButtonClicked()"));
        Assert.Equal(1, Calls("set_AppId(1085)"));
        Assert.Null(Application.loadedLevelName);
        // Launch runs frame 0 and these 29 frames end at frame 29. The next frame, frame 30, is
        // one second at 30 frames per second.
        Frames(29);
        Assert.Equal(0, Calls("hideSplashView()"));
        Frames(1);
        Assert.Equal(1, Calls("hideSplashView()"));
    }

    [Fact]
    public void AcceptingTheNoticeOpensTheMenuNowAndOnLaterLaunches() {
        gamelogic_engine game = Program.Launch();
        game.SendMessage("accept_privacy");
        Assert.True(PlayerPrefs.HasKey("isPrivacyPolicy"));
        Assert.False(PlayerPrefsX.GetBool("isPrivacyPolicy"));
        Assert.False(game.privacy_policy_prompt.activeSelf);
        Assert.Equal("golf_menu", Application.loadedLevelName);

        // Clearing the behaviours and the level name imitates a new launch, while the PlayerPrefs
        // file stays, so this launch reads the stored key.
        Engine.behaviours.Clear();
        Application.loadedLevelName = null;
        gamelogic_engine later = Program.Launch();
        Assert.False(later.privacy_policy_prompt.activeSelf);
        Assert.Equal("golf_menu", Application.loadedLevelName);
        Assert.Equal(1, Calls("onSignInButtonClicked()"));
        Assert.Equal(1, Calls("hideAds(True)"));
    }

    [Fact]
    public void TheAdIntervalIsAskedEachSecondUntilItIsNonzero() {
        Program.Launch();
        Frames(29);
        Assert.Equal(0, Calls("getInterval()"));
        Frames(1);
        Assert.Equal(1, Calls("getInterval()"));
        Frames(30);
        Assert.Equal(2, Calls("getInterval()"));
        // Once the interval is nonzero, full_ads_counter takes its value and getInterval is not
        // asked again over the next 60 frames.
        activity.interval = 3;
        Frames(30);
        Assert.Equal(3, gamelogic_engine.full_ads_counter);
        Frames(60);
        Assert.Equal(3, Calls("getInterval()"));
    }

    [Fact]
    public void AnInterstitialShowsEachTimeTheCountReachesTheInterval() {
        Program.Launch();
        Frames(30);
        Assert.Equal(0, Calls("loadInterstital"));
        activity.interval = 2;
        Frames(30);
        Count();
        Assert.Equal(0, Calls("loadInterstital"));
        // The second count reaches the interval of 2, so the counter goes back to 0 and the first
        // ad is loaded with False. The next two counts load one with True.
        Count();
        Assert.Equal(0, gamelogic_engine.show_fulladscounter);
        Assert.Equal(1, Calls("loadInterstital(False)"));
        Count();
        Count();
        Assert.Equal(1, Calls("loadInterstital(True)"));
    }

    [Fact]
    public void TheExitPromptsButtonsAnswerTapsInsideThem() {
        Screen.width = 1600;
        Screen.height = 960;
        Program.Launch();
        gamelogic_engine.is_show_prompt = true;
        Engine.Frame();
        Rect exit = GUI.drawn.Single(d => d.name == "txt_exit").rect;
        Assert.Equal((10f, 510f, 230f, 115f), (exit.x, exit.y, exit.width, exit.height));

        // The point (1, 1) lies outside every button, so the prompt stays open and no URL opens.
        Engine.Frame((1, 1));
        Assert.True(gamelogic_engine.is_show_prompt);
        Assert.DoesNotContain("OpenURL", output.ToString());
        Tap("_txt_rateus");
        Assert.Contains("Application.OpenURL(https://play.google.com/store/apps/details?id=games.strategy.gs)", output.ToString());
        Assert.True(gamelogic_engine.is_show_prompt);
        Tap("txt_back");
        Assert.False(gamelogic_engine.is_show_prompt);
        Assert.True(gamelogic_engine.is_active_menu);
        Assert.Equal(0, Calls("exit_Activity"));

        gamelogic_engine.is_show_prompt = true;
        Engine.Frame();
        Tap("txt_exit");
        Assert.True(activity.finished);
    }

    [Fact]
    public void TheGamesTextureSwapsAfterThePromptsFirstThirtyFrames() {
        gamelogic_engine game = Program.Launch();
        gamelogic_engine.is_show_prompt = true;
        Frames(30);
        Assert.Equal("download_games", game.games.name);
        Engine.Frame();
        Assert.Equal("more_games", game.games.name);
    }
}
