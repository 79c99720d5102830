/*
 * Drives one enemy. It picks a type, then chases a living player; the spawner type instead drifts
 * toward a fixed point and periodically creates other enemies. Melee hits are gated by a per-type
 * cooldown. Stats come from a static table keyed by type, so Initialize must run before the first
 * FixedUpdate to set the type and target. OnTriggerEnter tells bullets and players apart by their
 * clone names. A lethal bullet reports the kill to EnvironmentController, may drop a powerup and
 * destroys the enemy.
 */
using System.Collections.Generic;
using UnityEngine;

public class Enemy : MonoBehaviour 
{
    /// <summary>
    /// Seconds between the enemies a spawner creates.
    /// </summary>
    private const float SpawnerSpawnAlarm = 5f;
    private const float DropPercentage = 0.2f;

    // [Speed, Attack Rate, Initial Health, Damage]
    private static Dictionary<EnemyType, EnemyStats> EnemyData = new Dictionary<EnemyType, EnemyStats>()
    {
        { EnemyType.Normal, new EnemyStats(0.18f, 1f, 150, 25) },
        { EnemyType.Large, new EnemyStats(0.14f, 1.2f, 300, 40) },
        { EnemyType.Small, new EnemyStats(0.33f, 0.51f, 100, 20) },
        { EnemyType.Spawner, new EnemyStats(0.12f, 1f, 225, 10) },
        { EnemyType.Boss, new EnemyStats(0.1f, 1f, 1000, 60) },
    };

    /// <summary>
    /// Weights per EnemyType, indexed by the enum's integer value, so their order must match the
    /// enum. They sum to 1 and are compared cumulatively in Initialize: a seed of 0.5 passes 0.2
    /// and stops at 0.55, giving Large. Boss has weight 0, so random picks never yield it.
    /// </summary>
    private static float[] SpawnRates = new float[] { 0.2f, 0.35f, 0.25f, 0.2f, 0f }; // normal, large, small, spawner, boss
    /// <summary>
    /// Used as cumulative thresholds: a seed below 0.65 gives Normal, below 0.85 gives Large, and
    /// anything else gives Small.
    /// </summary>
    private static float[] SpawnerSpawnRates = new float[] { 0.65f, 0.2f, 0.15f }; // normal, large, small
    [SerializeField]
    private GameObject[] enemyTypes;

    private Player targetPlayer;
    /// <summary>
    /// Only set and used for the spawner type.
    /// </summary>
    private Vector3 targetPosition;
    private EnemyType enemyType;

    // Initialized fields
    private float health;
    private float attackTimer;
    private bool canAttack;
    private float spawnTimer;

    public float Speed
    {
        // Applied once per FixedUpdate, so this is world units per physics step.
        get { return EnemyData[this.enemyType].Speed; }
    }

    public float AttackAlarm
    {
        get { return EnemyData[this.enemyType].AttackRate; }
    }

    public float InitialHealth
    {
        get { return EnemyData[this.enemyType].InitialHealth; }
    }

    public float Damage
    {
        get { return EnemyData[this.enemyType].Damage; }
    }

    /// <summary>
    /// Destroy takes effect at the end of the frame, so this flag stops a second overlapping
    /// trigger in the same frame from counting another kill or drop.
    /// </summary>
    private bool killed;

    void FixedUpdate() 
    {
        if (Ritual.EnvironmentController.GameInSession)
        {
            if (this.health > 0)
            {
                // Spawner movement is different
                if (this.enemyType == EnemyType.Spawner)
                {
                    // Normalizing gives a zero vector once the spawner sits on its target, so it
                    // stays there.
                    this.transform.position += (this.targetPosition - this.transform.position).normalized * this.Speed;

                    // Inside FixedUpdate, Time.deltaTime is the fixed step. Subtracting the alarm
                    // rather than zeroing keeps the remainder, so spawns average one every 5
                    // seconds.
                    this.spawnTimer += Time.deltaTime;
                    if (this.spawnTimer > SpawnerSpawnAlarm)
                    {
                        this.spawnTimer -= SpawnerSpawnAlarm;

                        float enemyTypeSeed = Random.Range(0f, 1f);
                        if (enemyTypeSeed < SpawnerSpawnRates[0])
                        {
                            Ritual.EnvironmentController.SpawnNewEnemy(EnemyType.Normal, this.transform.position);
                        }
                        else if (enemyTypeSeed < SpawnerSpawnRates[0] + SpawnerSpawnRates[1])
                        {
                            Ritual.EnvironmentController.SpawnNewEnemy(EnemyType.Large, this.transform.position);
                        }
                        else
                        {
                            Ritual.EnvironmentController.SpawnNewEnemy(EnemyType.Small, this.transform.position);
                        }
                    }
                }
                else
                {
                    // Retargets when the chased player has died. NewPlayerTarget needs at least
                    // one living player, which holds because the session ends once all are dead.
                    if (!this.targetPlayer.Alive)
                    {
                        this.UpdateTargetPlayer();
                    }
                    this.transform.position += (this.targetPlayer.transform.position - this.transform.position).normalized * this.Speed;
                }

                // Movement and the cooldown stop once health is at or below zero. canAttack is
                // cleared on contact and restored after AttackAlarm seconds.
                if (!this.canAttack)
                {
                    this.attackTimer += Time.deltaTime;
                    if (this.attackTimer > this.AttackAlarm)
                    {
                        this.canAttack = true;
                    }
                }
            }
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    public void Initialize(EnemyType initialEnemyType)
    {
        if (initialEnemyType == EnemyType.Randomize)
        {
            // Pick enemy type based on spawn rates
            float enemyTypeSeed = Random.Range(0f, 1f);
            // If the seed is not below any cumulative sum, the loop ends without assigning and
            // enemyType keeps its previous value.
            float elapsedSpawnRates = 0;
            for (int i = 0; i < Enemy.SpawnRates.Length; i++)
            {
                elapsedSpawnRates += SpawnRates[i];
                if (enemyTypeSeed < elapsedSpawnRates)
                {
                    this.enemyType = (EnemyType)i;
                    break;
                }
            }
        }
        else
        {
            this.enemyType = initialEnemyType;
        }

        if (this.enemyType != EnemyType.Spawner)
        {
            this.targetPlayer = Ritual.EnvironmentController.NewPlayerTarget();
        }
        else
        {
            this.SetupNewSpawnerPosition();
        }

        // Shows only the visual for the chosen type.
        this.enemyTypes[(int)this.enemyType].gameObject.SetActive(true);

        this.health = this.InitialHealth;
        this.attackTimer = 0;
        // Starts ready, so the first contact with a player deals damage immediately.
        this.canAttack = true;
    }

    public void UpdateTargetPlayer()
    {
        if (this.enemyType != EnemyType.Spawner)
        {
            this.targetPlayer = Ritual.EnvironmentController.NewPlayerTarget();
        }
    }

    // OnTriggerEnter is invoked when this enemy collides with a bullet or player prefab
    public void OnTriggerEnter(Collider col)
    {
        if (!this.killed)
        {
            // Relies on Unity naming instantiated copies with a "(Clone)" suffix on the prefab
            // name.
            if (col.gameObject.name == "Bullet(Clone)")
            {
                // Bullets never lower a Boss's health; only InflictRitualDamage does. A Boss
                // already brought to zero that way is removed here, when the next bullet touches
                // it.
                if (this.enemyType != EnemyType.Boss)
                {
                    this.health -= col.gameObject.GetComponent<Bullet>().Damage;
                }
                if (this.health <= 0)
                {
                    Ritual.EnvironmentController.EnemyKilled(this, col.gameObject.GetComponent<Bullet>().Shooter);
                    // Drops a powerup on 20% of kills.
                    if (Random.Range(0f, 1f) < DropPercentage)
                    {
                        GameObject newPowerup = Instantiate(Ritual.EnvironmentData.RandomPowerup());
                        newPowerup.transform.position = this.transform.position;
                    }

                    this.killed = true;
                    Destroy(this.gameObject);
                }
                // The bullet is consumed whether or not the hit kills.
                Destroy(col.gameObject);
            }
            else if (col.gameObject.name == "Player(Clone)")
            {
                // Contact hurts only when the cooldown has elapsed, and it restarts the cooldown.
                if (this.canAttack)
                {
                    this.canAttack = false;
                    this.attackTimer = 0;

                    col.gameObject.GetComponent<Player>().TakeDamage(this);
                }
            }
        }
    }

    /// <summary>
    /// Only bosses take ritual damage; other types ignore it.
    /// </summary>
    public void InflictRitualDamage(float damage)
    {
        if (this.enemyType == EnemyType.Boss)
        {
            this.health -= damage;
        }
    }

    private void SetupNewSpawnerPosition()
    {
        this.targetPosition = Ritual.EnvironmentData.RandomSpawnerPosition();
    }

    public class EnemyStats
    {
        public readonly float Speed;
        public readonly float AttackRate;
        public readonly float InitialHealth;
        public readonly float Damage;

        public EnemyStats(float speed, float attackRate, float initialHealth, float damage)
        {
            this.Speed = speed;
            this.AttackRate = attackRate;
            this.InitialHealth = initialHealth;
            this.Damage = damage;
        }
    }
}
