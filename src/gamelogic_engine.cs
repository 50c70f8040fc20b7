/*
 * Bridges a Unity scene to a native Android activity, fetched through its static "ctx" field on
 * every call, to set up interstitial ads, a sign-in check, a share button and a one-time privacy
 * prompt. Awake keeps the object across scene loads and starts polling the activity for an ad
 * interval. Start configures the button, reads login state and then either shows the privacy
 * prompt or loads the menu scene. Update requests an interstitial whenever the shared static
 * show_fulladscounter reaches that interval, then resets the counter. OnGUI draws an exit prompt
 * with exit, rate and back buttons while the static is_show_prompt flag is set.
 */
using UnityEngine;
using System.Collections;

public class gamelogic_engine : MonoBehaviour {

    /// <summary>
    /// Interval read from the activity's getInterval; while it is zero, Update never requests an
    /// interstitial.
    /// </summary>
    public static int full_ads_counter;
    private string color_code = "#00a8e6";
    private string gp_text = "Recommend Us";
    /// <summary>
    /// Percentage added to each button texture's size in prompt_cp; with 15, a 100-pixel-wide
    /// texture is laid out as 115 units of the 800-wide reference layout.
    /// </summary>
    private float _size = 15;
    public static GUISkin ads_skin;
    public static string AppID;	
	public static bool isShare = false;
	public static bool is_menu = false;
	public static bool is_menu_close = false;
	public static int _CheckSound;
	private bool is_login;
	/// <summary>
	/// Shown on first run and hidden by accept_privacy or by Start on later runs.
	/// </summary>
	public GameObject privacy_policy_prompt;

    void Awake() {
		// Keeps this object alive through Application.LoadLevel("golf_menu"), so Update keeps
		// checking the ad counter and OnGUI can still draw the prompt in later scenes.
		DontDestroyOnLoad(this);
		using (AndroidJavaClass jClass = new AndroidJavaClass("com.games.apps.main.MainPanelActivity")) {
			using (AndroidJavaObject activity = jClass.GetStatic<AndroidJavaObject>("ctx")) {
				// Each native call opens and disposes its own Java class and activity references
				// through using blocks.
				activity.Call("IntializeIntertital");
			}
		}

        using (AndroidJavaClass jClass = new AndroidJavaClass("com.games.apps.main.MainPanelActivity")) {
            using (AndroidJavaObject activity = jClass.GetStatic<AndroidJavaObject>("ctx")) {
                activity.Call("setBuildForGplay", "1");
            }
        }

        // Started by name so wait_ads_counter can stop and restart itself by the same name.
        StartCoroutine("wait_ads_counter");
    }
	
	public static int fullAds_counter;
    public static int show_fulladscounter = 0;
    public static int sticky_counter;
    private bool static_sticky;
    public static bool is_active_menu;
	
    IEnumerator Hide() {
		// Waits one second before asking the activity to hide its splash view; because this object
		// persists, the wait survives the scene load started just before it.
		yield return new WaitForSeconds(1f);
		using (AndroidJavaClass jClass = new AndroidJavaClass("com.games.apps.main.MainPanelActivity")) {
			using (AndroidJavaObject activity = jClass.GetStatic<AndroidJavaObject>("ctx")) {
				activity.Call("hideSplashView");
			}
		}
        StopCoroutine("Hide");
    }
	
    // Use this for initialization
    void Start () {
        using (AndroidJavaClass jClass = new AndroidJavaClass("com.games.apps.main.MainPanelActivity")) {
            using (AndroidJavaObject activity = jClass.GetStatic<AndroidJavaObject>("ctx")) {
                activity.Call("intailizeGPlusText", color_code, gp_text, 9);
            }
        }

        using (AndroidJavaClass jClass = new AndroidJavaClass("com.games.apps.main.MainPanelActivity")) {
            using (AndroidJavaObject activity = jClass.GetStatic<AndroidJavaObject>("ctx")) {
                activity.Call("intailizeGPlusButton",0,10,0);
            }
        }

        using (AndroidJavaClass jClass = new AndroidJavaClass("com.games.apps.main.MainPanelActivity")) {
            using (AndroidJavaObject activity = jClass.GetStatic<AndroidJavaObject>("ctx")) {
                activity.Call("hideplusOneButton", true);
            }
        }

        // Resources.Load returns null if the asset is missing, which leaves GUI.skin at its
        // default in prompt_cp.
        ads_skin = Resources.Load("New GUISkin") as GUISkin;
        AppID = "1085";
                
        using (AndroidJavaClass jClass = new AndroidJavaClass("com.games.apps.main.MainPanelActivity")) {
            using (AndroidJavaObject activity = jClass.GetStatic<AndroidJavaObject>("ctx")) {
                is_login = activity.Call<bool>("isLogin");
            }
        }

        // The sign-in flow is started only when the activity reports no current login.
        if (!is_login) {
            using (AndroidJavaClass jClass = new AndroidJavaClass("com.games.apps.main.MainPanelActivity")) {
                using (AndroidJavaObject activity = jClass.GetStatic<AndroidJavaObject>("ctx")) {
                    activity.Call("onSignInButtonClicked");
                }
            }
        }

        using (AndroidJavaClass jClass = new AndroidJavaClass("com.games.apps.main.MainPanelActivity")) {
            using (AndroidJavaObject activity = jClass.GetStatic<AndroidJavaObject>("ctx")) {
                activity.Call("set_AppId", AppID);
            }
        }

        // The key is absent only on first run, so it is seeded true and the branch below shows the
        // prompt; accept_privacy stores false, so later runs go straight to the menu.
        if (!PlayerPrefs.HasKey("isPrivacyPolicy")) {
            PlayerPrefsX.SetBool("isPrivacyPolicy", true);
        }

        if (PlayerPrefsX.GetBool("isPrivacyPolicy")) {
            using (AndroidJavaClass jClass = new AndroidJavaClass("com.games.apps.main.MainPanelActivity")) {
                using (AndroidJavaObject activity = jClass.GetStatic<AndroidJavaObject>("ctx")) {
                    // Ads are hidden while the privacy prompt is on screen.
                    activity.Call("hideAds", true);
                }
            }
            privacy_policy_prompt.SetActive(true);
            StartCoroutine("Hide");
        }else{
            privacy_policy_prompt.SetActive(false);
            Application.LoadLevel("golf_menu");
            StartCoroutine("Hide");
        }
	}

    private void accept_privacy() {
        // Storing false makes every later Start take the else branch; the steps after it repeat
        // that branch.
        PlayerPrefsX.SetBool("isPrivacyPolicy", false);
        privacy_policy_prompt.SetActive(false);
        Application.LoadLevel("golf_menu");
        StartCoroutine("Hide");
    }

    // Update is called once per frame
    void Update () {
        // Example: if getInterval returned 3, once show_fulladscounter reaches 3 an interstitial
        // is requested and the counter returns to 0; the zero check stops a request at startup,
        // when both values are 0.
        if (show_fulladscounter == full_ads_counter && full_ads_counter != 0) {
            static_sticky = true;
            show_fulladscounter = 0;
            showfullAds();
        }

        // static_sticky, set when an ad fires, is cleared once the counter is back at 1 and
        // is_show_sticky equals 1.
        if (show_fulladscounter == 1 && static_sticky && is_show_sticky == 1) {
            static_sticky = false;
        }
        SwipeTexture();
    }

    public static bool is_show_prompt;
    public Texture txt_bg;
    public Texture txt_back;
    public Texture txt_exit;
    public Texture _txt_rateus;
    public Texture txt_exit_text;
    public Texture more_games;
    public Texture download_games;
    public Texture games;
    public Texture game_bg;
    private int swipe_frame = 0;

    public static int is_show_sticky;

    void OnGUI() {
        if (is_show_prompt) {
			prompt_cp();
        }
	}

    private void prompt_cp() {
        // The skin applies to the buttons below and is reset to null at the end so other OnGUI
        // drawing uses the default skin.
        GUI.skin = ads_skin;
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), game_bg);
        GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 50);
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), txt_bg);
        GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 255);
        // Rects are given in an 800x480 reference layout scaled to the screen; on a 1600-wide
        // screen, x = 230 becomes 460.
        GUI.DrawTexture(new Rect(Screen.width * 230f / 800f, Screen.height * 20f / 480f, Screen.width * txt_exit_text.width / 800f, Screen.height * txt_exit_text.height / 480f), txt_exit_text);
        GUI.DrawTexture(new Rect(Screen.width * 5f / 800f, Screen.height * 255f / 480f, Screen.width * (txt_exit.width + _size * txt_exit.width / 100) / 800, (Screen.width * (txt_exit.height + _size * txt_exit.height / 100)) / 800), txt_exit);
            
        // An empty-label button laid over the same rect as the texture makes the texture
        // clickable.
        if (GUI.Button(new Rect(Screen.width * 5f / 800f, Screen.height * 255f / 480f, Screen.width * (txt_exit.width + _size * txt_exit.width / 100) / 800, (Screen.width * (txt_exit.height + _size * txt_exit.height / 100)) / 800), string.Empty)) {
            // Exit hides the prompt, marks the menu active and asks the activity to exit.
            is_show_prompt = false;
            is_active_menu = true;
            using (AndroidJavaClass jClass = new AndroidJavaClass("com.games.apps.main.MainPanelActivity")) {
                using (AndroidJavaObject activity = jClass.GetStatic<AndroidJavaObject>("ctx")) {
                    activity.Call("exit_Activity");
                }
            }
        }

        GUI.DrawTexture(new Rect(Screen.width * 300f / 800f, Screen.height * 260f / 480f, Screen.width * (_txt_rateus.width + _size * _txt_rateus.width / 100) / 800, (Screen.width * (_txt_rateus.height + _size * _txt_rateus.height / 100)) / 800), _txt_rateus);
        if (GUI.Button(new Rect(Screen.width * 300f / 800f, Screen.height * 260f / 480f, Screen.width * (_txt_rateus.width + _size * _txt_rateus.width / 100) / 800, (Screen.width * (_txt_rateus.height + _size * _txt_rateus.height / 100)) / 800), string.Empty)) {
			
			// Rate opens a store page through Application.OpenURL and leaves the prompt open.
			Application.OpenURL("https://play.google.com/store/apps/details?id=games.strategy.gs");
			
		}

        GUI.DrawTexture(new Rect(Screen.width * 640f / 800f, Screen.height * 260f / 480f, Screen.width * (txt_back.width + _size * txt_back.width / 100) / 800, (Screen.width * (txt_back.height + _size * txt_back.height / 100)) / 800), txt_back);
        if (GUI.Button(new Rect(Screen.width * 640f / 800f, Screen.height * 260f / 480f, Screen.width * (txt_back.width + _size * txt_back.width / 100) / 800, (Screen.width * (txt_back.height + _size * txt_back.height / 100)) / 800), string.Empty)) {
            // Back only hides the prompt and marks the menu active.
            is_show_prompt = false;
            is_active_menu = true;
        }

        GUI.skin = null;
    }

    /// <summary>
    /// Runs once per Update while the prompt is open; after the first pass, download_games is
    /// chosen for frames 1 to 29 and more_games for frames 30 to 51.
    /// </summary>
    private void SwipeTexture () {
        if (is_show_prompt) {
            // Shows more_games while swipe_frame is at least 30 and download_games below that.
            // swipe_frame returns to 1 after passing 50.
            if (swipe_frame >= 30) {
                games = more_games;
            }
            else if (swipe_frame < 30) {
                games = download_games;
            }

            if (swipe_frame > 50) {
                swipe_frame = 0;	
            }
            swipe_frame = swipe_frame + 1;
        }
    }

    IEnumerator wait_ads_counter() {
		// Polls once per second: while getInterval returns 0 it restarts itself, and the first
		// nonzero value ends polling, so later changes to the interval are not read.
		yield return new WaitForSeconds(1f);
		using (AndroidJavaClass jClass = new AndroidJavaClass("com.games.apps.main.MainPanelActivity")) {
			using (AndroidJavaObject activity = jClass.GetStatic<AndroidJavaObject>("ctx")) {
				full_ads_counter = activity.Call<int>("getInterval");
			}
		}

        if (full_ads_counter == 0) {
            StopCoroutine("wait_ads_counter");
            StartCoroutine("wait_ads_counter");
        }
    }

    /// <summary>
    /// Flipped after every interstitial request, so successive requests pass false, true, false and
    /// so on.
    /// </summary>
    private bool is_alternate_ads;

    private void showfullAds () {
        using (AndroidJavaClass jClass = new AndroidJavaClass("com.games.apps.main.MainPanelActivity")) {
            using (AndroidJavaObject activity = jClass.GetStatic<AndroidJavaObject>("ctx")) {
                // The flag's current value is sent first and inverted afterwards, so the very
                // first request passes false.
                activity.Call("loadInterstital",is_alternate_ads);
                is_alternate_ads = !is_alternate_ads;
            }
        }
    }
}
