using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests
{
    [Fact]
    public void EnemiesComeOnTheTimerAndWalkAtAPlayerWhileASpawnerBringsMore()
    {
        // One player gets a 4 s spawn period, so 198 frames (3.96 s) bring nothing and 4 more must
        // bring the first enemy.
        Game.Start(1, seed: 2);
        Game.Run(198);
        Assert.Empty(Object.FindObjectsOfType<Enemy>());
        Game.Run(4);
        Enemy enemy = Assert.Single(Object.FindObjectsOfType<Enemy>());
        Vector3[] spawnPoints = Scene.Get<GameObject[]>(Ritual.EnvironmentData, "enemySpawners").Select(s => s.transform.position).ToArray();
        Assert.Contains(spawnPoints, p => (p - enemy.transform.position).magnitude < 1f);
        float distance = (Game.Player(0).transform.position - enemy.transform.position).magnitude;
        // Ten frames are 0.2 s, so closing by more than a unit means the enemy moves faster than 5
        // units a second toward the player, who stands still.
        Game.Run(10);
        Assert.True((Game.Player(0).transform.position - enemy.transform.position).magnitude < distance - 1f);

        Game.Start(1);
        Enemy spawner = Ritual.EnvironmentController.SpawnNewEnemy(EnemyType.Spawner, new Vector3(0f, 0f, 5f));
        // By frame 248 (4.96 s) the spawner must stand on one of the spawner positions with
        // nothing brought yet; the next 4 frames bring exactly one enemy beside it.
        Game.Run(248);
        Vector3[] spawnerPositions = Scene.Get<GameObject[]>(Ritual.EnvironmentData, "spawnerPositions").Select(s => s.transform.position).ToArray();
        Assert.Contains(spawnerPositions, p => (p - spawner.transform.position).magnitude < 0.2f);
        Assert.DoesNotContain(Object.FindObjectsOfType<Enemy>(), e => e != spawner && (e.transform.position - spawner.transform.position).magnitude < 1f);
        Game.Run(4);
        Assert.Single(Object.FindObjectsOfType<Enemy>(), e => e != spawner && (e.transform.position - spawner.transform.position).magnitude < 1f);
    }

    [Fact]
    public void BulletsKillAnEnemyAndCountForTheShooter()
    {
        Game.Start(1);
        Enemy enemy = Ritual.EnvironmentController.SpawnNewEnemy(EnemyType.Normal, new Vector3(10f, 0f, -5f));
        // The cursor is right of the player, who starts at (-10, 0, -5), so held fire runs
        // straight at the enemy 20 units away.
        Input.mousePosition = new Vector3(400f, 250f, 0f);
        Input.SetKey(KeyCode.Mouse0, true);
        // The kill must come after frame 70 and by frame 90.
        Game.Run(70);
        Assert.Equal(0, Game.Player(0).Kills);
        Game.Run(20);
        Assert.Empty(Object.FindObjectsOfType<Enemy>());
        Assert.Equal(1, Game.Player(0).Kills);
        Assert.Equal("1", Game.Label(Ritual.EnvironmentData.PlayerHUDPanels[0], "killsLabel"));
    }

    [Fact]
    public void OnlyRitualDamageHurtsABoss()
    {
        Game.Start(1);
        Enemy boss = Ritual.EnvironmentController.SpawnNewEnemy(EnemyType.Boss, new Vector3(0f, 0f, -5f));
        Enemy normal = Ritual.EnvironmentController.SpawnNewEnemy(EnemyType.Normal, new Vector3(0f, 0f, 20f));
        // The boss stands in the line of fire, and the normal enemy stands behind the player, out
        // of it.
        Input.mousePosition = new Vector3(400f, 250f, 0f);
        Input.SetKey(KeyCode.Mouse0, true);
        Game.Run(40);
        Assert.Equal(1000f, Scene.Get<float>(boss, "health"));

        // Ritual damage is the only thing that lowers the boss's 1000, so 40 frames of hits must
        // have left it untouched.
        boss.InflictRitualDamage(100f);
        normal.InflictRitualDamage(100f);
        Assert.Equal(900f, Scene.Get<float>(boss, "health"));
        Assert.Equal(150f, Scene.Get<float>(normal, "health"));
    }
}
