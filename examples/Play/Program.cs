// Starts the game as Unity would: builds the scene, runs the engine's first frame, then turns typed
// lines into a player's keys, sticks, buttons and clicks, and shows the screen as text.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The flag's value is read here but applied only after Scene.Build, before the first frame runs
// any script.
int seedAt = Array.IndexOf(args, "--seed");
// Without --gamepad the player is on keyboard and mouse.
Scene.Build(!args.Contains("--gamepad"));
if (seedAt >= 0)
{
    // Seeding comes before the first RunFrame, so every random draw from Start onward follows the
    // seed.
    UnityEngine.Random.InitState(int.Parse(args[seedAt + 1]));
}
// This first frame gives each active script its Start, FixedUpdate and Update before any typed
// line is read.
Engine.RunFrame();

string line;
while ((line = Console.ReadLine()) != null)
{
    // Repeated spaces give no empty words, and a blank line gives zero words, which is skipped
    // without a message.
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length > 0 && !Run(words))
    {
        Console.WriteLine("can't read: " + line);
    }
}

static bool Run(string[] words)
{
    int count;
    float x, y;
    // The last word must parse as a KeyCode and print back as the same text, so a number standing
    // for a named key is refused. The word count of two is checked here, so every key command has
    // one key.
    bool isKey = Enum.TryParse(words[^1], out KeyCode key) && words.Length == 2 && key.ToString() == words[1];
    switch (words[0])
    {
        // The player count must be 1 to 4, and it is accepted only while the main menu is still
        // shown.
        case "start" when words.Length == 2 && int.TryParse(words[1], out count) && count >= 1 && count <= 4 && Ritual.MainMenu.gameObject.activeSelf:
            Ritual.MainMenu.StartGame(count);
            return true;
        case "hold" when isKey:
            Input.SetKey(key, true);
            return true;
        case "release" when isKey:
            Input.SetKey(key, false);
            return true;
        case "press" when isKey:
            Input.PressKey(key);
            return true;
        // These are screen pixels. With the scene's 800 by 600 camera at 10 pixels a unit, "mouse
        // 400 300" is world x 0, z 0.
        case "mouse" when words.Length == 3 && float.TryParse(words[1], out x) && float.TryParse(words[2], out y):
            Input.mousePosition = new Vector3(x, y, 0f);
            return true;
        // The axis name is passed as typed, with no check against known axes.
        case "axis" when words.Length == 3 && float.TryParse(words[2], out x):
            Input.SetAxis(words[1], x);
            return true;
        case "button" when words.Length == 2:
            Input.PressButton(words[1]);
            return true;
        // Each frame advances Time.time by one deltaTime. A count of zero or less runs nothing and
        // still succeeds.
        case "run" when words.Length == 2 && int.TryParse(words[1], out count):
            for (int i = 0; i < count; i++)
            {
                Engine.RunFrame();
            }
            return true;
        // Quit is accepted only while the HUD is shown, that is, during a game.
        case "quit" when words.Length == 1 && Ritual.Hud.activeSelf:
            Ritual.EnvironmentController.Quit();
            // The frame in which the click is handled runs to its end, with its Destroys.
            Engine.RunFrame();
            return true;
        case "show" when words.Length == 1:
            Show();
            return true;
    }
    return false;
}

// Prints the menu line, the HUD panels and then every live player, enemy, bullet, powerup and
// platform, all read from scene state without changing it.
static void Show()
{
    if (Ritual.MainMenu.gameObject.activeSelf)
    {
        Console.WriteLine("main menu: start 1, 2, 3 or 4 players");
    }
    if (Ritual.Hud.activeSelf)
    {
        foreach (PlayerHUDPanel panel in Ritual.EnvironmentData.PlayerHUDPanels.Where(p => p.gameObject.activeSelf))
        {
            // Scene.Get reads the game's private fields by name, so these strings must match the
            // field names in the scripts.
            Slider hp = Scene.Get<Slider>(panel, "hp");
            Console.WriteLine("HUD " + Scene.Get<Text>(panel, "playerNumberLabel").text + ": hp " + Scene.Get<Text>(panel, "hpLabel").text
                + (hp.gameObject.activeSelf ? " bar " + hp.value.ToString("F2") : "") + ", kills " + Scene.Get<Text>(panel, "killsLabel").text);
        }
        Console.WriteLine("HUD rituals completed: " + Scene.Get<Text>(Ritual.EnvironmentData, "ritualsCompletedLabel").text);
        RitualSequencePanel sequence = Ritual.EnvironmentData.RitualSequencePanel;
        // RitualSequencePanel dims performed pieces to an alpha of 0.33, so an alpha below 1 marks
        // them here.
        Console.WriteLine("HUD sequence: " + (!sequence.gameObject.activeSelf ? "hidden"
            : string.Join(" ", Scene.Get<Image[]>(sequence, "pieceImages").Select(i => i.sprite.name + (i.color.a < 1f ? "(performed)" : "")))));
    }
    foreach (Player player in UnityEngine.Object.FindObjectsOfType<Player>())
    {
        Console.WriteLine("player " + player.PlayerNumber + " at " + player.transform.position + " facing " + player.transform.forward + ", "
            + player.Weapon.WeaponType + " level " + Scene.Get<int>(player.Weapon, "level") + (Scene.Get<GameObject>(player, "usePlatformIcon").activeSelf ? ", use-platform icon" : ""));
    }
    foreach (Enemy enemy in UnityEngine.Object.FindObjectsOfType<Enemy>())
    {
        // Scene gives each enemy one inactive model child per type. The first active child's name
        // is printed as the enemy's model.
        string model = Enumerable.Range(0, enemy.transform.childCount).Select(enemy.transform.GetChild).First(c => c.gameObject.activeSelf).gameObject.name;
        Console.WriteLine("enemy " + model + " at " + enemy.transform.position);
    }
    foreach (Bullet bullet in UnityEngine.Object.FindObjectsOfType<Bullet>())
    {
        Console.WriteLine("bullet at " + bullet.transform.position);
    }
    foreach (Powerup powerup in UnityEngine.Object.FindObjectsOfType<Powerup>())
    {
        Console.WriteLine(powerup.gameObject.name + " at " + powerup.transform.position);
    }
    foreach (RitualPlatform platform in Ritual.EnvironmentData.RitualPlatforms)
    {
        // RitualPlatform.SetAsNextRitualPlatform turns this highlight on, so it marks the platform
        // for the next ritual.
        Console.WriteLine(platform.gameObject.name + " at " + platform.transform.position + (Scene.Get<GameObject>(platform, "highlight").activeSelf ? " highlighted" : ""));
    }
}
