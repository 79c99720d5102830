/// <summary>
/// Gun kinds. Each keys one row of Weapon's stats table.
/// </summary>
public enum WeaponType
{
    Normal,
    SpeedGun,
    SpreadGun,
    Shotgun
}
