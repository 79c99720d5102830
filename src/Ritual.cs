using UnityEngine;

/// <summary>
/// The scene's root script: keeps the one instance through which every script reaches the
/// environment, the HUD and the menu.
/// </summary>
public class Ritual : MonoBehaviour
{
    private static Ritual instance;

    [SerializeField]
    private EnvironmentController environmentController;

    [SerializeField]
    private EnvironmentData environmentData;

    // Keyboard and mouse, or one numbered gamepad a player
    [SerializeField]
    private bool isKeyboard;

    [SerializeField]
    private GameObject hud;

    [SerializeField]
    private MainMenu mainMenu;

    // ***** Properties ***** //

    public static EnvironmentController EnvironmentController
    {
        get { return instance.environmentController; }
    }

    public static EnvironmentData EnvironmentData
    {
        get { return instance.environmentData; }
    }

    public static bool IsKeyboard
    {
        get { return instance.isKeyboard; }
    }

    public static GameObject Hud
    {
        get { return instance.hud; }
    }

    public static MainMenu MainMenu
    {
        get { return instance.mainMenu; }
    }

    // ***** Unity Methods ***** //

    private void Awake()
    {
        instance = this;
    }
}
