using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one scene for the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Opens the scene that examples/Play builds, as the engine starts it, and reads what it shows.
/// </summary>
public static class Game
{
    public static void Open(bool isKeyboard = true, int seed = 1)
    {
        Scene.Build(isKeyboard);
        Random.InitState(seed);
        Engine.RunFrame();
    }

    public static void Run(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            Engine.RunFrame();
        }
    }

    public static string Label(object owner, string field)
    {
        return Scene.Get<Text>(owner, field).text;
    }

    public static RitualPlatform[] HighlightedPlatforms()
    {
        return Ritual.EnvironmentData.RitualPlatforms.Where(p => Scene.Get<GameObject>(p, "highlight").activeSelf).ToArray();
    }
}
