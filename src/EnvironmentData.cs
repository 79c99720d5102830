/*
 * Holds scene references assigned in the Unity inspector: camera, prefabs, spawn points,
 * platforms, HUD panels and player colors. It exposes them read-only through properties. It also
 * has helpers that pick a random enemy spawner, spawner position or powerup prefab. As a
 * serializable plain class, it is stored inside whichever component holds it and is reached here
 * through Ritual.EnvironmentData.
 */
using UnityEngine;

[System.Serializable]
public class EnvironmentData
{
    [SerializeField]
    private Camera environmentCamera;

    [SerializeField]
    private GameObject playerPrefab;

    [SerializeField]
    private GameObject enemyPrefab;

    [SerializeField]
    private GameObject bulletPrefab;

    [SerializeField]
    private Sprite[] formulaPieces;

    [SerializeField]
    private GameObject[] powerups;

    [SerializeField]
    private GameObject[] playerSpawners;

    [SerializeField]
    private GameObject[] enemySpawners;

    [SerializeField]
    private RitualPlatform[] ritualPlatforms;

    [SerializeField]
    private GameObject[] spawnerPositions;

    [SerializeField]
    private PlayerHUDPanel[] playerHUDPanels;

    [SerializeField]
    private RitualSequencePanel ritualSequencePanel;

    [SerializeField]
    private UnityEngine.UI.Text ritualsCompletedLabel;

    /// <summary>
    /// Indexed by player index 0 to 3, and read by Bullet and Player for tinting.
    /// </summary>
    [SerializeField]
    private Color[] playerColors;

    public Camera EnvironmentCamera
    {
        get { return this.environmentCamera; }
    }

    public GameObject PlayerPrefab
    {
        get { return this.playerPrefab; }
    }

    public GameObject EnemyPrefab
    {
        get { return this.enemyPrefab; }
    }

    public GameObject BulletPrefab
    {
        get { return this.bulletPrefab; }
    }

    public GameObject[] PlayerSpawners
    {
        get { return this.playerSpawners; }
    }

    public RitualPlatform[] RitualPlatforms
    {
        get { return this.ritualPlatforms; }
    }

    public PlayerHUDPanel[] PlayerHUDPanels
    {
        get { return this.playerHUDPanels; }
    }

    public Sprite[] FormulaPieces
    {
        get { return this.formulaPieces; }
    }

    public RitualSequencePanel RitualSequencePanel
    {
        get { return this.ritualSequencePanel; }
    }

    public Color[] PlayerColors
    {
        get { return this.playerColors; }
    }

    public GameObject RandomEnemySpawner()
    {
        // The integer Random.Range excludes the upper bound, so every index is reachable; an empty
        // array throws.
        return this.enemySpawners[Random.Range(0, this.enemySpawners.Length)];
    }

    public Vector3 RandomSpawnerPosition()
    {
        return this.spawnerPositions[Random.Range(0, this.spawnerPositions.Length)].transform.position;
    }

    public GameObject RandomPowerup()
    {
        return this.powerups[Random.Range(0, this.powerups.Length)];
    }

    public void UpdatePanel()
    {
        // "N0" formats as a whole number with group separators, for example 1234 becomes "1,234"
        // under an English culture.
        this.ritualsCompletedLabel.text = Ritual.EnvironmentController.RitualsCompleted.ToString("N0");
    }

    // Called to reset values that need to persist between game instances
    public void Initialize()
    {
        // Platforms keep their marker between games, so every one is unset before a new ritual is
        // chosen.
        for (int i = 0; i < this.ritualPlatforms.Length; i++)
        {
            this.ritualPlatforms[i].UnsetAsNextRitualPlatform();
        }
    }
}
