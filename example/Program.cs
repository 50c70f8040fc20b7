// The host's part that Unity and Android play in the game: it creates the activity and the script's
// object, runs the frames and hands on the user's commands, one a line, from standard input.
using com.games.apps.main;
using UnityEngine;

Screen.width = args.Length > 1 ? int.Parse(args[0]) : 800;
Screen.height = args.Length > 1 ? int.Parse(args[1]) : 480;
MainPanelActivity activity = new MainPanelActivity();
gamelogic_engine game = Program.Launch();
string line;
while (!activity.finished && (line = Console.ReadLine()) != null) {
    string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    switch (word.FirstOrDefault()) {
        case "wait":
            for (int i = 0; i < float.Parse(word[1]) * Engine.framesPerSecond; i++) Engine.Frame();
            break;
        case "accept":
            if (game.privacy_policy_prompt.activeSelf) game.SendMessage("accept_privacy");
            else Console.WriteLine("no privacy prompt is shown");
            break;
        case "count":
            gamelogic_engine.show_fulladscounter += 1;
            Engine.Frame();
            break;
        case "back":
            gamelogic_engine.is_show_prompt = true;
            Engine.Frame();
            break;
        case "tap":
            Engine.Frame((float.Parse(word[1]), float.Parse(word[2])));
            break;
        case "interval":
            activity.interval = int.Parse(word[1]);
            break;
        case "screen":
            foreach ((string name, Rect r) in GUI.drawn) Console.WriteLine($"{name} {r.x} {r.y} {r.width} {r.height}");
            Console.WriteLine("games: " + game.games?.name);
            Console.WriteLine("scene: " + Application.loadedLevelName);
            break;
        default:
            Console.WriteLine("commands: wait SECONDS, accept, count, back, tap X Y, interval N, screen");
            break;
    }
}

public partial class Program {
    /// <summary>What the first scene holds: the object with gamelogic_engine, its privacy prompt and
    /// its art. Runs the first frame at once, as Unity runs Start before the user can touch anything.</summary>
    public static gamelogic_engine Launch() {
        gamelogic_engine game = new GameObject("gamelogic_engine").AddComponent<gamelogic_engine>();
        game.privacy_policy_prompt = new GameObject("privacy_policy_prompt");
        game.game_bg = new Texture("game_bg", 800, 480);
        game.txt_bg = new Texture("txt_bg", 800, 480);
        game.txt_exit_text = new Texture("txt_exit_text", 340, 60);
        game.txt_exit = new Texture("txt_exit", 100, 50);
        game._txt_rateus = new Texture("_txt_rateus", 150, 50);
        game.txt_back = new Texture("txt_back", 100, 50);
        game.more_games = new Texture("more_games", 100, 100);
        game.download_games = new Texture("download_games", 100, 100);
        Engine.Frame();
        return game;
    }
}
