/*
 * Runs a one-player game with held and pressed fire, then checks bullet counts, spread headings,
 * damage and weapon level to pin down fire timing, the level cap and the level reset on switching
 * guns.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WeaponTests
{
    [Fact]
    public void GunsFireOnceAFirePeriodFanTheirBulletsAndLevelUpToACap()
    {
        Game.Start(1);
        Player player = Game.Player(0);
        Input.mousePosition = new Vector3(400f, 250f, 0f);
        Input.SetKey(KeyCode.Mouse0, true);
        // After 13 held frames exactly one bullet exists, and the next frame adds a second.
        Game.Run(13);
        Assert.Single(Game.Bullets());
        Game.Run(1);
        Assert.Equal(2, Game.Bullets().Length);
        Input.SetKey(KeyCode.Mouse0, false);
        Game.Run(45);

        // Four pickups of one gun leave its level at 3.
        for (int i = 0; i < 4; i++)
        {
            Game.Pickup(player, PowerupType.SpreadGun);
        }
        Assert.Equal(3, Scene.Get<int>(player.Weapon, "level"));
        Input.PressKey(KeyCode.Mouse0);
        Game.Run(1);
        // The fan spreads 15 degrees apart, centred on 90, which Yaw gives for facing +x.
        Assert.Equal(new[] { 75f, 90f, 105f }, Game.Bullets().Select(b => Yaw(b.transform.forward)).OrderBy(y => y));
        Assert.All(Game.Bullets(), b => Assert.Equal(40f, b.Damage));

        Game.Pickup(player, PowerupType.ShotGun);
        Assert.Equal(1, Scene.Get<int>(player.Weapon, "level"));
        Game.Run(45);
        Input.PressKey(KeyCode.Mouse0);
        Game.Run(1);
        Assert.Equal(5, Game.Bullets().Select(b => Yaw(b.transform.forward)).Distinct().Count());
    }

    private static float Yaw(Vector3 facing)
    {
        // Degrees from +z toward +x, rounded to one decimal so near-equal headings compare equal.
        return System.MathF.Round(Mathf.Atan2(facing.x, facing.z) * Mathf.Rad2Deg, 1);
    }
}
