using System;
using UnityEngine;
using Xunit;

public class PlayerTests
{
    [Fact]
    public void KeysAndLeftStickMoveThePlayerWhichStaysInsideTheView()
    {
        Game.Start(1);
        Input.SetKey(KeyCode.W, true);
        Input.SetKey(KeyCode.D, true);
        // Diagonal keys are normalised, so ten frames (0.2 s) cover 5 units along the diagonal
        // from (-10, 0, -5), 25 units a second.
        Game.Run(10);
        Game.Near(new Vector3(-10f + 5f / MathF.Sqrt(2f), 0f, -5f + 5f / MathF.Sqrt(2f)), Game.Player(0).transform.position);
        Input.SetKey(KeyCode.W, false);
        Input.SetKey(KeyCode.D, false);
        Input.SetKey(KeyCode.A, true);
        // 100 frames would carry the player 50 units left; the edge of the view must stop it.
        Game.Run(100);
        // 25 pixels inside the left edge, at 10 pixels a unit
        Assert.Equal(-37.5f, Game.Player(0).transform.position.x, 3);

        // The stick axes are not normalised together, so full X and Y each move 5 units in ten
        // frames, and positive Y goes toward -z.
        Game.Start(1, isKeyboard: false);
        Input.SetAxis("LeftStickX1", 1f);
        Input.SetAxis("LeftStickY1", 1f);
        Game.Run(10);
        Game.Near(new Vector3(-5f, 0f, -10f), Game.Player(0).transform.position);
    }

    [Fact]
    public void MouseOrRightStickAimsAndTheTriggerFiresAlongTheFacing()
    {
        Game.Start(1);
        Player player = Game.Player(0);
        // The player stands at screen pixel (300, 250); the cursor is right of it.
        Input.mousePosition = new Vector3(400f, 250f, 0f);
        // A pressed key is down for one frame only, so this fires a single shot.
        Input.PressKey(KeyCode.Mouse0);
        Game.Run(1);
        Game.Near(Vector3.right, player.transform.forward);
        Bullet bullet = Assert.Single(Game.Bullets());
        Game.Run(5);
        Game.Near(new Vector3(-5f, 0f, -5f), bullet.transform.position);
        Assert.Equal(Ritual.EnvironmentData.PlayerColors[0], Scene.Get<MeshRenderer>(bullet, "renderer").material.color);
        // After 46 frames (0.92 s) the bullet must have expired without hitting anything.
        Game.Run(40);
        Assert.Empty(Game.Bullets());

        Game.Start(1, isKeyboard: false);
        // A stick Y of -1 faces +z, the same inversion as the left stick; the trigger fires at -1.
        Input.SetAxis("RightStickY1", -1f);
        Input.SetAxis("RightTrigger1", -1f);
        Game.Run(2);
        Game.Near(Vector3.forward, Game.Player(0).transform.forward);
        Game.Near(new Vector3(-10f, 0f, -4f), Assert.Single(Game.Bullets()).transform.position);
    }

    [Fact]
    public void AnEnemyHitsOnceThenThePlayerIsUntouchableAndTheLastDeathEndsTheGame()
    {
        Game.Start(2);
        Game.Run(30);
        Player first = Game.Player(0);
        PlayerHUDPanel panel = Ritual.EnvironmentData.PlayerHUDPanels[0];
        MeshRenderer body = Scene.Get<MeshRenderer>(first, "playerMeshRenderer");
        Enemy chaser = Ritual.EnvironmentController.SpawnNewEnemy(EnemyType.Normal, new Vector3(0f, 0f, 40f));
        Scene.Set(chaser, "targetPlayer", first);

        // A normal enemy's touch takes 25 and flashes the body red.
        Touch(first, EnemyType.Normal);
        Assert.Equal(75f, first.Health);
        Assert.Equal("75.00", Game.Label(panel, "hpLabel"));
        Assert.Equal(Color.red, body.material.color);
        // This second touch lands while the player is still untouchable, so health stays at 75.
        Touch(first, EnemyType.Normal);
        Assert.Equal(75f, first.Health);
        // 26 frames (0.52 s) outlast both the red flash and the untouchable time.
        Game.Run(26);
        Assert.Equal(Color.white, body.material.color);
        Touch(first, EnemyType.Boss);
        Game.Run(26);
        Touch(first, EnemyType.Boss);
        Assert.Equal("DEAD", Game.Label(panel, "hpLabel"));
        Assert.True(Ritual.EnvironmentController.GameInSession);
        // The chaser was pinned to the first player, who is now dead, yet it must keep moving, its
        // x rising within 10 frames.
        float chaserX = chaser.transform.position.x;
        Game.Run(10);
        Assert.True(chaser.transform.position.x > chaserX);
        // With the first player dead, every next performer must be the second one.
        for (int i = 0; i < 8; i++)
        {
            Game.CompleteRitual();
            Assert.Equal(Game.Player(1), Ritual.EnvironmentController.NextRitualPerformer);
        }

        Touch(Game.Player(1), EnemyType.Boss);
        Game.Run(26);
        Touch(Game.Player(1), EnemyType.Boss);
        // Only the death of the last living player ends the game.
        Assert.False(Ritual.EnvironmentController.GameInSession);
        Assert.True(Ritual.MainMenu.gameObject.activeSelf);
        Assert.False(Ritual.Hud.activeSelf);
    }

    [Fact]
    public void InitializeRefusesAnIndexOutsideTheFourPlayers()
    {
        Game.Start(1);
        Player player = UnityEngine.Object.Instantiate(Ritual.EnvironmentData.PlayerPrefab).GetComponent<Player>();
        // Indices 0 to 3 are the only valid ones.
        Assert.Throws<UnityException>(() => player.Initialize(-1));
        Assert.Throws<UnityException>(() => player.Initialize(4));
    }

    private static void Touch(Player player, EnemyType enemyType)
    {
        // The enemy spawns on the player, and one frame lets the touch register.
        Ritual.EnvironmentController.SpawnNewEnemy(enemyType, player.transform.position);
        Game.Run(1);
    }
}
