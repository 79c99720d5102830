using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    [Fact]
    public void TwoPlayerGameStartsAtTheSpawnPointsWithTheirPanelsAndOnePerformer()
    {
        Game.Open();
        Ritual.MainMenu.StartGame(2);
        Game.Run(1);

        Assert.Equal(new[] { "Player(Clone)", "Player(Clone)" }, Object.FindObjectsOfType<Player>().Select(p => p.gameObject.name));
        for (int i = 0; i < 2; i++)
        {
            Assert.Equal(Ritual.EnvironmentData.PlayerSpawners[i].transform.position, Ritual.EnvironmentController.ActivePlayers[i].transform.position);
        }
        PlayerHUDPanel[] panels = Ritual.EnvironmentData.PlayerHUDPanels;
        Assert.Equal(new[] { true, true, false, false }, panels.Select(p => p.gameObject.activeSelf));
        Assert.Equal("Player 1", Game.Label(panels[0], "playerNumberLabel"));
        Assert.Equal("Player 2", Game.Label(panels[1], "playerNumberLabel"));
        Assert.Equal("100.00", Game.Label(panels[1], "hpLabel"));
        Assert.Single(Game.HighlightedPlatforms());
        Player performer = Assert.Single(Ritual.EnvironmentController.ActivePlayers, p => Scene.Get<GameObject>(p, "usePlatformIcon").activeSelf);
        Assert.Equal(Ritual.EnvironmentController.NextRitualPerformer, performer);
        Assert.False(Ritual.MainMenu.gameObject.activeSelf);
        Assert.True(Ritual.Hud.activeSelf);
    }
}
