// The scene that Unity would load, built in code: the host's part, not the game's. Fields are
// filled as Unity's serializer fills them.
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>
    /// The Ritual root is built last, and its fields point at everything made before it.
    /// </summary>
    public static void Build(bool isKeyboard)
    {
        // Reset empties the engine's roots, pending destroys, touches, input and time, so a second
        // Build does not carry over the old scene.
        Engine.Reset();
        // The invariant culture makes float.TryParse in Program and every printed number use a
        // dot.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

        // Prefabs stay under an inactive object, so they never run.
        GameObject prefabs = new GameObject("Prefabs");
        // Engine.Collect skips inactive subtrees, so prefabs get no Start, Update or triggers.
        // Their clones have no parent and keep the prefab's own activeSelf, so they run.
        prefabs.SetActive(false);

        // 10 pixels a world unit over x -40 to 40 and z -30 to 30
        Camera camera = new GameObject("Camera").AddComponent<Camera>();
        camera.transform.position = new Vector3(0f, 50f, 0f);
        camera.pixelWidth = 800;
        camera.pixelHeight = 600;
        // 600 pixels over 2 × 30 units gives 10 pixels a unit, and the 800-pixel width then spans
        // 80 units.
        camera.orthographicSize = 30f;

        // Clones are named "Player(Clone)", the name RitualPlatform compares against, so this name
        // must stay as it is.
        GameObject player = Prefab(prefabs, "Player", 1f);
        Player playerScript = player.AddComponent<Player>();
        // Set writes private fields by name; a misspelt name makes the FieldInfo null and the call
        // throw.
        Set(playerScript, "weapon", player.AddComponent<Weapon>());
        Set(playerScript, "playerMeshRenderer", player.AddComponent<MeshRenderer>());
        Set(playerScript, "playerNumberIndicator", Child(player, "NumberIndicator").AddComponent<MeshRenderer>());
        GameObject usePlatformIcon = Child(player, "UsePlatformIcon");
        // The icon starts hidden; Program reports it only while it is active.
        usePlatformIcon.SetActive(false);
        Set(playerScript, "usePlatformIcon", usePlatformIcon);

        GameObject enemy = Prefab(prefabs, "Enemy", 1.5f);
        // Five models cover EnemyType values 0 to 4, Normal to Boss. Randomize, value 5, gets no
        // model child.
        GameObject[] models = new GameObject[5];
        for (int i = 0; i < models.Length; i++)
        {
            models[i] = Child(enemy, ((EnemyType)i).ToString());
            models[i].SetActive(false);
        }
        Set(enemy.AddComponent<Enemy>(), "enemyTypes", models);

        GameObject bullet = Prefab(prefabs, "Bullet", 0.25f);
        Set(bullet.AddComponent<Bullet>(), "renderer", bullet.AddComponent<MeshRenderer>());

        GameObject[] powerups = new GameObject[4];
        for (int i = 0; i < powerups.Length; i++)
        {
            // The names run HealthPowerup, SpeedGunPowerup, SpreadGunPowerup and ShotGunPowerup,
            // from the enum's ToString.
            powerups[i] = Prefab(prefabs, (PowerupType)i + "Powerup", 1f);
            Set(powerups[i].AddComponent<Powerup>(), "powerupType", (PowerupType)i);
        }

        GameObject[] platformPoints = Points("RitualPlatform", -25f, 15f, 25f, 15f, 0f, -18f);
        RitualPlatform[] platforms = new RitualPlatform[platformPoints.Length];
        for (int i = 0; i < platforms.Length; i++)
        {
            // The engine fires a trigger when the distance between centres is less than the sum of
            // the radii. With the player's radius of 1, that is within 4 units of a platform's
            // centre.
            platformPoints[i].AddComponent<Collider>().radius = 3f;
            GameObject highlight = Child(platformPoints[i], "Highlight");
            highlight.SetActive(false);
            platforms[i] = platformPoints[i].AddComponent<RitualPlatform>();
            Set(platforms[i], "highlight", highlight);
        }

        GameObject hud = new GameObject("HUD");
        PlayerHUDPanel[] panels = new PlayerHUDPanel[4];
        for (int i = 0; i < panels.Length; i++)
        {
            GameObject panel = Child(hud, "PlayerHUDPanel" + (i + 1));
            panels[i] = panel.AddComponent<PlayerHUDPanel>();
            // playerIndex runs 0 to 3, while the object names run 1 to 4.
            Set(panels[i], "playerIndex", i);
            Set(panels[i], "image", panel.AddComponent<Image>());
            Set(panels[i], "playerNumberLabel", Child(panel, "Number").AddComponent<Text>());
            Set(panels[i], "hpLabel", Child(panel, "HP").AddComponent<Text>());
            Set(panels[i], "hp", Child(panel, "HPBar").AddComponent<Slider>());
            Set(panels[i], "killsLabel", Child(panel, "Kills").AddComponent<Text>());
        }
        GameObject sequence = Child(hud, "RitualSequencePanel");
        Image[] pieceImages = new Image[4];
        for (int i = 0; i < pieceImages.Length; i++)
        {
            pieceImages[i] = Child(sequence, "Piece" + (i + 1)).AddComponent<Image>();
        }
        RitualSequencePanel sequencePanel = sequence.AddComponent<RitualSequencePanel>();
        Set(sequencePanel, "pieceImages", pieceImages);
        Text ritualsCompletedLabel = Child(hud, "RitualsCompleted").AddComponent<Text>();
        // The HUD and its panels exist from the start but stay hidden until MainMenu.StartGame
        // shows them.
        hud.SetActive(false);

        // Blank placeholders for the pieces' art
        Sprite[] formulaPieces = new Sprite[4];
        for (int i = 0; i < formulaPieces.Length; i++)
        {
            // Sprite i is named after FormulaPiece i, matching RitualSequencePanel's lookup by
            // (int)piece, and its name is what Program prints.
            formulaPieces[i] = new Sprite { name = ((FormulaPiece)i).ToString() };
        }

        EnvironmentData data = new EnvironmentData();
        Set(data, "environmentCamera", camera);
        Set(data, "playerPrefab", player);
        Set(data, "enemyPrefab", enemy);
        Set(data, "bulletPrefab", bullet);
        Set(data, "formulaPieces", formulaPieces);
        Set(data, "powerups", powerups);
        // Four player spawners, one for each possible player, around the origin.
        Set(data, "playerSpawners", Points("PlayerSpawner", -10f, -5f, 10f, -5f, -10f, 5f, 10f, 5f));
        Set(data, "enemySpawners", Points("EnemySpawner", -37f, 0f, 37f, 0f, 0f, 27f, 0f, -27f));
        Set(data, "ritualPlatforms", platforms);
        Set(data, "spawnerPositions", Points("SpawnerPosition", -20f, -15f, 20f, -15f, 0f, 20f));
        Set(data, "playerHUDPanels", panels);
        Set(data, "ritualSequencePanel", sequencePanel);
        Set(data, "ritualsCompletedLabel", ritualsCompletedLabel);
        // Four colours, one for each player slot in order.
        Set(data, "playerColors", new Color[] { new Color(0.2f, 0.4f, 1f, 1f), new Color(1f, 0.5f, 0f, 1f), new Color(0.2f, 0.8f, 0.2f, 1f), new Color(0.8f, 0.2f, 0.8f, 1f) });

        GameObject root = new GameObject("Ritual");
        Ritual ritual = root.AddComponent<Ritual>();
        Set(ritual, "environmentController", root.AddComponent<EnvironmentController>());
        Set(ritual, "environmentData", data);
        Set(ritual, "isKeyboard", isKeyboard);
        Set(ritual, "hud", hud);
        Set(ritual, "mainMenu", new GameObject("MainMenu").AddComponent<MainMenu>());
    }

    /// <summary>
    /// Set and Get stand in for Unity's serializer and the host's inspection, reaching private
    /// fields that the game exposes no other way.
    /// </summary>
    public static void Set(object target, string field, object value)
    {
        Field(target, field).SetValue(target, value);
    }

    public static T Get<T>(object target, string field)
    {
        return (T)Field(target, field).GetValue(target);
    }

    /// <summary>
    /// Only non-public instance fields declared on the object's own class are found, not public
    /// ones or private fields of a base class.
    /// </summary>
    private static FieldInfo Field(object target, string field)
    {
        return target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic);
    }

    private static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    private static GameObject Prefab(GameObject prefabs, string name, float radius)
    {
        GameObject prefab = Child(prefabs, name);
        prefab.AddComponent<Collider>().radius = radius;
        return prefab;
    }

    // Objects named name1, name2, ... at the given x, z pairs on the ground
    private static GameObject[] Points(string name, params float[] xz)
    {
        // An odd count of numbers drops the last one. For example, six numbers give three points.
        GameObject[] points = new GameObject[xz.Length / 2];
        for (int i = 0; i < points.Length; i++)
        {
            points[i] = new GameObject(name + (i + 1));
            points[i].transform.position = new Vector3(xz[2 * i], 0f, xz[2 * i + 1]);
        }
        return points;
    }
}
