/*
 * Runs the game as a text console: each input line becomes a button click, stub input and
 * simulated frames, and the reply is a status line. Load registers Build as the scene Game, loads
 * it and runs one frame. Hero and both score texts are static, so every later Do call reads the
 * same scene.
 */
using System;
using System.Linq;
using static System.Reflection.BindingFlags;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

Console.WriteLine(Game.Load());
while (Application.isPlaying && Console.ReadLine() is string line)
{
    Console.WriteLine(Game.Do(line));
}

public static class Game
{
    public static HeroController Hero;
    static TextMeshProUGUI ScoreText = new(), HighScoreText = new();

    public static string Load()
    {
        SceneManager.scenes["Game"] = Build;
        SceneManager.LoadScene("Game");
        return Do("wait");
    }

    static void Build()
    {
        // Hero is assigned inside the argument list, so it is set before the next line reads its
        // buttons.
        var hero = new GameObject("Hero", Box(0.5f, 0.2f, 0.2f), new Rigidbody2D(), new Collider2D(), new AudioSource(), Hero = new());
        (Hero.StartButton, Hero.gameoverbutton, Hero.ExitButton) = (Button(true), Button(false), Button(false).gameObject);
        foreach (var (field, text) in new[] { ("ScoreText", ScoreText), ("HighScoreText", HighScoreText) })
        {
            // The score texts are non-public HeroController fields, so they are set by reflection.
            typeof(HeroController).GetField(field, Instance | NonPublic).SetValue(Hero, text);
        }
        Platform("MainPlatform", 5, 10);
        GameObject[] prefabs = [Platform("", 1, 10), Platform("", 1, 15)];
        // The two prefabs leave the loop so they neither update nor collide; they remain only as
        // SpawnPlatform's templates.
        PlayerLoop.objects.RemoveAll(prefabs.Contains);
        new GameObject("", new Transform(), new BackGroundFollower { Hero = hero });
        new GameObject("", new Transform(), new SpawnPlatform { platforms = prefabs });
        new GameObject("", Box(-12, 100, 1), new Collider2D { isTrigger = true }, new Destroyer());
    }

    static Button Button(bool shown) => new GameObject("", new Button()) { activeSelf = shown }.GetComponent<Button>();

    static GameObject Platform(string tag, float width, float jumpForce) =>
        new(tag, Box(0, width, 0.1f), new Collider2D(), new AudioSource(), new PlatformController { AddJumpForce = jumpForce });

    static Transform Box(float y, float width, float height) => new() { position = new(0, y, 0), localScale = new(width, height, 1) };

    public static string Do(string command)
    {
        // The appended 1 is the default frame count: "wait" runs one frame, "start 10" runs ten,
        // and a non-numeric count throws.
        var words = (command + " 1").Split(' ');
        Input.horizontal = words[0] switch { "left" => -1, "right" => 1, _ => 0 };
        Input.pressed = words[0] == "esc" ? KeyCode.Escape : default;
        // If no shown button has that name, FirstOrDefault gives a null click and nothing runs;
        // any click happens before the frames.
        Buttons().FirstOrDefault(b => b.name == words[0] && b.button.activeSelf).click?.Invoke();
        // Each frame is 1/60 s before Frame scales it by Time.timeScale.
        Enumerable.Repeat(1 / 60f, int.Parse(words[1])).ToList().ForEach(PlayerLoop.Frame);
        var p = Hero.transform.position;
        return $"score {ScoreText.text}, high score {HighScoreText.text}, hero ({p.x:0.00}, {p.y:0.00})" +
            string.Concat(Buttons().Where(b => b.button.activeSelf).Select(b => $" [{b.name}]"));
    }

    static (string name, GameObject button, Action click)[] Buttons() =>
        [("start", Hero.StartButton.gameObject, Hero.StartGame), ("restart", Hero.gameoverbutton.gameObject, Hero.RestartGame), ("exit", Hero.ExitButton, Hero.ExitGame)];
}
