using UnityEngine;
using Xunit;

public class PowerupTests
{
    [Fact]
    public void PickupsHealUpToFullSwitchOrLevelTheGunAndExpireAfterFifteenSeconds()
    {
        Game.Start(4);
        Game.Run(30);
        Player player = Game.Player(0);
        Ritual.EnvironmentController.SpawnNewEnemy(EnemyType.Large, player.transform.position);
        Game.Run(1);
        Game.Pickup(player, PowerupType.Health);
        Assert.Equal(85f, player.Health);
        // The second health pickup must stop at the 100 cap.
        Game.Pickup(player, PowerupType.Health);
        Assert.Equal(100f, player.Health);

        Game.Pickup(player, PowerupType.SpreadGun);
        Assert.Equal(WeaponType.SpreadGun, player.Weapon.WeaponType);
        Assert.Equal(1, Scene.Get<int>(player.Weapon, "level"));
        Game.Pickup(player, PowerupType.SpreadGun);
        Assert.Equal(2, Scene.Get<int>(player.Weapon, "level"));

        // This one is placed away from every player, so it can only expire.
        Object.Instantiate(Ritual.EnvironmentData.RandomPowerup()).transform.position = new Vector3(30f, 0f, 25f);
        // 745 frames are 14.9 s and 755 are 15.1 s, bracketing the 15 s lifetime.
        Game.Run(745);
        Assert.Single(Object.FindObjectsOfType<Powerup>());
        Game.Run(10);
        Assert.Empty(Object.FindObjectsOfType<Powerup>());
        Assert.True(Ritual.EnvironmentController.GameInSession);
    }
}
