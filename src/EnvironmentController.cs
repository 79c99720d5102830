/*
 * Runs a game session. StartNewGame creates the players, picks the first ritual performer and
 * platform, and raises the session flag that Bullet, Enemy and Player poll every frame. While in
 * session, Update spawns random enemies on a timer whose interval shrinks with player count and
 * completed rituals. Players, enemies and platforms report back through the kill, platform and
 * ritual methods; finishing a ritual moves it to a new performer and platform. When every player
 * is dead, Quit destroys players and enemies, clears state and shows the main menu.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnvironmentController : MonoBehaviour
{
    /// <summary>
    /// Indexed by active player count, clamped to the last entry. One player gets 4 s, two get 3 s,
    /// and three or more get 2 s.
    /// </summary>
    private static float[] SpawnEnemyAlarms = new float[] { 5f, 4f, 3f, 2f };

    [SerializeField]
    private List<Player> activePlayers;

    /// <summary>
    /// Dead players stay in activePlayers and are also listed here; the living ones are
    /// activePlayers minus deadPlayers.
    /// </summary>
    [SerializeField]
    private List<Player> deadPlayers;

    [SerializeField]
    private Player nextRitualPerformer;

    [SerializeField]
    private RitualPlatform nextRitualPlatform;

    /// <summary>
    /// Only enemies from the timed spawn are added here. Enemies created by a spawner enemy are not
    /// listed, and they remove themselves once the session flag drops.
    /// </summary>
    [SerializeField]
    private List<Enemy> activeEnemies;

    private float spawnEnemyTimer;
    private RitualSequence nextRitual;

    private bool playerInRitualPlatform;
    private int ritualsCompleted;
    private bool gameInSession;

    // ***** Properties ***** //

    public List<Player> ActivePlayers
    {
        get { return this.activePlayers; }
    }

    public RitualSequence NextRitual
    {
        get { return this.nextRitual; }
    }

    public bool PlayerInRitualPlatform
    {
        get { return this.playerInRitualPlatform; }
    }

    public Player NextRitualPerformer
    {
        get { return this.nextRitualPerformer; }
    }

    public float SpawnEnemyAlarm
    {
        get
        {
            // Each completed ritual removes 2% of the base interval, with 0.1 s as the floor. For
            // example, two players after 5 rituals get 3 − 0.06 × 5 = 2.7 s, and that row reaches
            // the floor at 49 rituals.
            int alarmIndex = Mathf.Min(this.activePlayers.Count, SpawnEnemyAlarms.Length - 1);
            return Mathf.Max(0.1f, SpawnEnemyAlarms[alarmIndex] - SpawnEnemyAlarms[alarmIndex] / 50 * this.ritualsCompleted);
        }
    }

    public int RitualsCompleted
    {
        get { return this.ritualsCompleted; }
    }

    public bool GameInSession
    {
        get { return this.gameInSession; }
    }

    // ***** Unity Methods ***** //

    // Use this for initialization
    void Start()
    {
        this.gameInSession = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (this.gameInSession)
        {
            this.spawnEnemyTimer += Time.deltaTime;
            // Keeps the remainder so the long-run rate holds; at most one enemy spawns per frame.
            if (this.spawnEnemyTimer > SpawnEnemyAlarm)
            {
                this.spawnEnemyTimer -= SpawnEnemyAlarm;
                this.SpawnNewEnemy();
            }
        }
    }

    // ***** Game Methods ***** //

    public void StartNewGame(int playersCount)
    {
        // Clears platform markers left over from a previous game.
        Ritual.EnvironmentData.Initialize();

        // Instantiate new player prefabs, initialize players, and add them to the active players list
        for (int i = 0; i < playersCount; i++)
        {
            Player newPlayer = Instantiate(Ritual.EnvironmentData.PlayerPrefab).GetComponent<Player>();
            newPlayer.transform.parent = this.transform;
            // playersCount must not exceed the number of player spawners, and Player.Initialize
            // rejects indices above 3.
            newPlayer.transform.position = Ritual.EnvironmentData.PlayerSpawners[i].transform.position;
            this.activePlayers.Add(newPlayer);
        }
        // Indices come from list position, so the list must start empty; Quit guarantees that.
        for (int i = 0; i < this.activePlayers.Count; i++)
        {
            this.activePlayers[i].Initialize(i);
        }

        this.ritualsCompleted = 0;
        this.spawnEnemyTimer = 0;
        this.playerInRitualPlatform = false;

        // Must run after players exist, since it draws the performer from the living players.
        this.SetupNextRitual();

        // Raised last, so polling objects see a session only after players and the ritual exist.
        this.gameInSession = true;
    }

    public void Quit()
    {
        // Destroy is deferred, so clearing the lists afterwards in the same call is fine.
        for (int i = 0; i < this.activePlayers.Count; i++)
        {
            Destroy(this.activePlayers[i].gameObject);
        }

        for (int i = 0; i < this.activeEnemies.Count; i++)
        {
            Destroy(this.activeEnemies[i].gameObject);
        }

        this.activePlayers.Clear();
        this.activeEnemies.Clear();
        this.deadPlayers.Clear();

        this.nextRitualPerformer = null;
        this.nextRitualPlatform = null;
        this.nextRitual = null;

        this.playerInRitualPlatform = false;
        this.ritualsCompleted = 0;
        this.spawnEnemyTimer = 0;

        Ritual.Hud.gameObject.SetActive(false);
        Ritual.MainMenu.gameObject.SetActive(true);

        // Any object missed above destroys itself on its next update once this is false.
        this.gameInSession = false;
    }

    private void SpawnNewEnemy()
    {
        // The only path that records an enemy in activeEnemies.
        this.activeEnemies.Add(this.SpawnNewEnemy(EnemyType.Randomize, Ritual.EnvironmentData.RandomEnemySpawner().transform.position));
    }

    /// <summary>
    /// Does not register the enemy; callers that need it tracked must add it themselves.
    /// </summary>
    public Enemy SpawnNewEnemy(EnemyType enemyType, Vector3 initialPosition)
    {
        Enemy newEnemy = Instantiate(Ritual.EnvironmentData.EnemyPrefab).GetComponent<Enemy>();
        newEnemy.transform.parent = this.transform;
        newEnemy.transform.position = initialPosition;
        newEnemy.Initialize(enemyType);
        return newEnemy;
    }

    private void SetupNextRitual()
    {
        // Set next ritual performer, and update environment/player label accordingly
        this.nextRitualPerformer = this.NewPlayerTarget();
        this.nextRitualPerformer.SetAsNextRitualPerformer();

        // Set next ritual platform
        List<RitualPlatform> possiblePlatforms = new List<RitualPlatform>(Ritual.EnvironmentData.RitualPlatforms);
        // Removing the current platform guarantees the next one differs; when it is null nothing
        // is removed. Needs at least two platforms once one has been chosen.
        possiblePlatforms.Remove(this.nextRitualPlatform);
        this.nextRitualPlatform = possiblePlatforms[Random.Range(0, possiblePlatforms.Count)];
        this.nextRitualPlatform.SetAsNextRitualPlatform();

        // Setup next ritual
        this.nextRitual = new RitualSequence();
    }

    public Player NewPlayerTarget()
    {
        List<Player> possiblePlayers = new List<Player>(this.activePlayers);
        for (int i = 0; i < this.deadPlayers.Count; i++)
        {
            possiblePlayers.Remove(this.deadPlayers[i]);
        }
        // Picks uniformly among living players; an empty list would fail, so at least one must be
        // alive.
        return possiblePlayers[Random.Range(0, possiblePlayers.Count)];
    }

    public void PlayerKilled(Player player, Enemy killer)
    {
        this.deadPlayers.Add(player);
        // Each player is added once, because a dead player's damage cooldown never resets and
        // TakeDamage cannot report it again. Equal counts therefore mean everyone is dead.
        if (this.deadPlayers.Count == this.activePlayers.Count)
        {
            this.Quit();
        }
        else
        {
            // The killer is retargeted at once; others chasing the dead player retarget in their
            // next FixedUpdate.
            killer.UpdateTargetPlayer();
        }
    }

    public void EnemyKilled(Enemy enemy, Player killer)
    {
        // killer is the shooter of the lethal bullet, taken from Bullet.Shooter.
        killer.AddKill();
        this.activeEnemies.Remove(enemy);
    }

    public void PlayerEnteredRitualPlatform(Player player, RitualPlatform ritualPlatform)
    {
        // Reacts only when the designated performer stands on the designated platform; any other
        // pairing is ignored.
        if (player == this.nextRitualPerformer && ritualPlatform == this.nextRitualPlatform)
        {
            this.playerInRitualPlatform = true;

            Ritual.EnvironmentData.RitualSequencePanel.UpdatePanel();
        }
    }

    public void PlayerExitedRitualPlatform(Player player, RitualPlatform ritualPlatform)
    {
        if (player == this.nextRitualPerformer && ritualPlatform == this.nextRitualPlatform)
        {
            this.playerInRitualPlatform = false;

            Ritual.EnvironmentData.RitualSequencePanel.UpdatePanel();
        }
    }

    public void PerformRitualSequencePiece(FormulaPiece formulaPiece)
    {
        // Every input is forwarded; RitualSequence decides whether the piece advances or completes
        // the ritual.
        this.nextRitual.PerformFormulaPiece(formulaPiece);

        // If ritual is completed, pick new performer/platform
        if (this.nextRitual.RitualComplete)
        {
            this.nextRitualPlatform.UnsetAsNextRitualPlatform();
            this.nextRitualPerformer.UnsetAsNextRitualPerformer();
            this.playerInRitualPlatform = false;

            // The performer may be picked again at random, but the platform always changes.
            this.SetupNextRitual();

            this.ritualsCompleted++;
            // Runs after the increment so the label shows the new count; the faster spawn interval
            // also applies from the next Update.
            Ritual.EnvironmentData.UpdatePanel();
        }

        Ritual.EnvironmentData.RitualSequencePanel.UpdatePanel();
    }
}
