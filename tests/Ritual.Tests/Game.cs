using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one scene for the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Opens the scene that examples/Play builds, as the engine starts it, plays it and reads what it
/// shows.
/// </summary>
public static class Game
{
    public static void Start(int playersCount, bool isKeyboard = true, int seed = 1)
    {
        Scene.Build(isKeyboard);
        Random.InitState(seed);
        Engine.RunFrame();
        Ritual.MainMenu.StartGame(playersCount);
        Engine.RunFrame();
    }

    public static void Run(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            Engine.RunFrame();
        }
    }

    public static Player Player(int index)
    {
        return Ritual.EnvironmentController.ActivePlayers[index];
    }

    public static string Label(object owner, string field)
    {
        return Scene.Get<Text>(owner, field).text;
    }

    public static RitualPlatform[] HighlightedPlatforms()
    {
        return Ritual.EnvironmentData.RitualPlatforms.Where(p => Scene.Get<GameObject>(p, "highlight").activeSelf).ToArray();
    }

    public static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True((expected - actual).magnitude < 0.01f, expected + " expected, " + actual + " found");
    }

    // A pickup of the type dropped where the player stands, for one frame.
    public static void Pickup(Player player, PowerupType powerupType)
    {
        GameObject powerup = Object.Instantiate(Scene.Get<GameObject[]>(Ritual.EnvironmentData, "powerups")[(int)powerupType]);
        powerup.transform.position = player.transform.position;
        Engine.RunFrame();
    }

    public static Bullet[] Bullets()
    {
        return Object.FindObjectsOfType<Bullet>();
    }

    public static void CompleteRitual()
    {
        foreach (FormulaPiece piece in Ritual.EnvironmentController.NextRitual.Pieces)
        {
            Ritual.EnvironmentController.PerformRitualSequencePiece(piece);
        }
    }

    // Holds the keys or the left stick toward the target until the player stands on it.
    public static void WalkTo(Player player, Vector3 target)
    {
        for (int i = 0; i < 200 && (target - player.transform.position).magnitude > 0.5f; i++)
        {
            Hold(player, target - player.transform.position);
            Engine.RunFrame();
        }
        Hold(player, Vector3.zero);
    }

    private static void Hold(Player player, Vector3 way)
    {
        Input.SetKey(KeyCode.D, way.x > 0.25f);
        Input.SetKey(KeyCode.A, way.x < -0.25f);
        Input.SetKey(KeyCode.W, way.z > 0.25f);
        Input.SetKey(KeyCode.S, way.z < -0.25f);
        Input.SetAxis("LeftStickX" + player.PlayerNumber, System.Math.Clamp(way.x, -1f, 1f));
        Input.SetAxis("LeftStickY" + player.PlayerNumber, System.Math.Clamp(-way.z, -1f, 1f));
    }
}
