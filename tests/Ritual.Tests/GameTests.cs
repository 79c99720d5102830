using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    [Fact]
    public void TwoPlayerGameStartsAtTheSpawnPointsWithTheirPanelsAndOnePerformer()
    {
        Game.Start(2);

        // Both names carry the "(Clone)" suffix that Instantiate gives, so both players come from
        // the prefab.
        Assert.Equal(new[] { "Player(Clone)", "Player(Clone)" }, Object.FindObjectsOfType<Player>().Select(p => p.gameObject.name));
        for (int i = 0; i < 2; i++)
        {
            Assert.Equal(Ritual.EnvironmentData.PlayerSpawners[i].transform.position, Game.Player(i).transform.position);
        }
        PlayerHUDPanel[] panels = Ritual.EnvironmentData.PlayerHUDPanels;
        // Of the four HUD panels, only as many as there are players show, in order.
        Assert.Equal(new[] { true, true, false, false }, panels.Select(p => p.gameObject.activeSelf));
        Assert.Equal("Player 1", Game.Label(panels[0], "playerNumberLabel"));
        Assert.Equal("Player 2", Game.Label(panels[1], "playerNumberLabel"));
        Assert.Equal("100.00", Game.Label(panels[1], "hpLabel"));
        Assert.Single(Game.HighlightedPlatforms());
        // Exactly one player shows the use-platform icon, and it must be the next ritual's
        // performer.
        Player performer = Assert.Single(Ritual.EnvironmentController.ActivePlayers, p => Scene.Get<GameObject>(p, "usePlatformIcon").activeSelf);
        Assert.Equal(Ritual.EnvironmentController.NextRitualPerformer, performer);
        Assert.False(Ritual.MainMenu.gameObject.activeSelf);
        Assert.True(Ritual.Hud.activeSelf);
    }

    [Fact]
    public void QuitClearsTheArenaAndANewGameStartsClean()
    {
        Game.Start(2);
        Game.CompleteRitual();
        Ritual.EnvironmentController.SpawnNewEnemy(EnemyType.Spawner, Vector3.zero);
        // 255 frames (5.1 s) give the spawner's first enemy at about 5 s and one timer enemy at
        // the 2.94 s period (3 s for two players, less 2% for one ritual), three in all.
        Game.Run(255);
        Assert.Equal("1", Game.Label(Ritual.EnvironmentData, "ritualsCompletedLabel"));
        Assert.Equal(3, Object.FindObjectsOfType<Enemy>().Length);

        // Destroy takes effect at the frame's end, so a frame must pass before the arena reads
        // empty.
        Ritual.EnvironmentController.Quit();
        Game.Run(1);
        Assert.Empty(Object.FindObjectsOfType<Player>());
        Assert.Empty(Object.FindObjectsOfType<Enemy>());
        Assert.False(Ritual.Hud.activeSelf);
        Assert.True(Ritual.MainMenu.gameObject.activeSelf);

        // No frame runs here, so StartGame itself must reset the count and the panels.
        Ritual.MainMenu.StartGame(1);
        Assert.Equal("0", Game.Label(Ritual.EnvironmentData, "ritualsCompletedLabel"));
        Assert.Equal(new[] { true, false, false, false }, Ritual.EnvironmentData.PlayerHUDPanels.Select(p => p.gameObject.activeSelf));
    }

    [Fact]
    public void SpawnPeriodShrinksWithPlayersAndRitualsAndEachRitualMovesThePlatform()
    {
        float[] periods = new float[4];
        for (int players = 1; players <= 4; players++)
        {
            Game.Start(players);
            periods[players - 1] = Ritual.EnvironmentController.SpawnEnemyAlarm;
        }
        // The base period is 4 s for one player, 3 for two, and 2 for three or four.
        Assert.Equal(new[] { 4f, 3f, 2f, 2f }, periods);

        for (int i = 0; i < 10; i++)
        {
            RitualPlatform platform = Assert.Single(Game.HighlightedPlatforms());
            Game.CompleteRitual();
            Assert.NotEqual(platform, Assert.Single(Game.HighlightedPlatforms()));
        }
        // Each ritual takes 2% of the base off the period: 4 becomes 3.92 after one ritual, and
        // here 2 becomes 1.6 after ten.
        Assert.Equal(1.6f, Ritual.EnvironmentController.SpawnEnemyAlarm, 3);
    }
}
