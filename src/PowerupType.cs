/// <summary>
/// Powerup kinds. Scene builds one prefab per value, named after it.
/// </summary>
public enum PowerupType
{
    Health,
    SpeedGun,
    SpreadGun,
    ShotGun
}
