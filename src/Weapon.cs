/*
 * Fires the player's bullets using the stats row for its current type. Shoot gates on Time.time
 * against the fire period, takes the shooter's yaw and clones the bullet prefab once per bullet,
 * fanned evenly across the spread. LevelUp raises damage up to a cap, and ChangeWeaponType swaps
 * the row and resets the level.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's gun: fires from the shooter's position along its facing, at most once a fire
/// period; SpreadGun and Shotgun fan several bullets across their spread.
/// </summary>
public class Weapon : MonoBehaviour
{
    /// <summary>
    /// At level 3 the damage is double the base.
    /// </summary>
    private const int MaxLevel = 3;

    // Each level above 1 adds half the base damage
    private const float LevelDamageBonus = 0.5f;

    // [Fire Period, Bullet Speed, Range, Damage, Bullets Per Shot, Spread]
    private static Dictionary<WeaponType, WeaponStats> WeaponData = new Dictionary<WeaponType, WeaponStats>()
    {
        { WeaponType.Normal, new WeaponStats(0.25f, 1f, 40f, 25, 1, 0f) },
        { WeaponType.SpeedGun, new WeaponStats(0.1f, 1.5f, 40f, 20, 1, 0f) },
        { WeaponType.SpreadGun, new WeaponStats(0.3f, 1f, 30f, 20, 3, 30f) },
        { WeaponType.Shotgun, new WeaponStats(0.6f, 1f, 15f, 30, 5, 50f) },
    };

    [SerializeField]
    private WeaponType weaponType;

    [SerializeField]
    private int level = 1;

    /// <summary>
    /// Starting at negative infinity makes the first gap infinite, so the first shot always fires.
    /// </summary>
    private float lastShotTime = float.NegativeInfinity;

    public WeaponType WeaponType
    {
        get { return this.weaponType; }
    }

    public void Shoot(Player shooter)
    {
        WeaponStats stats = WeaponData[this.weaponType];
        // Shots asked for within the period are dropped, not queued. A Normal gun fires at most
        // once per 0.25 seconds.
        if (Time.time - this.lastShotTime < stats.FirePeriod)
        {
            return;
        }
        this.lastShotTime = Time.time;

        // The yaw that Quaternion.Euler(0, yaw, 0) turns forward by
        Vector3 facing = shooter.transform.forward;
        // For example, a forward of (0, 0, 1) gives 0 degrees and (1, 0, 0) gives 90.
        float facingAngle = Mathf.Atan2(facing.x, facing.z) * Mathf.Rad2Deg;
        // For example, a level 3 Normal gun deals 25 × (1 + 0.5 × 2) = 50.
        float damage = stats.Damage * (1 + LevelDamageBonus * (this.level - 1));
        for (int i = 0; i < stats.BulletsPerShot; i++)
        {
            float angle = facingAngle;
            if (stats.BulletsPerShot > 1)
            {
                // A SpreadGun's 3 bullets over 30 degrees go at -15, 0 and +15. A Shotgun's 5 over
                // 50 degrees go from -25 to +25 in steps of 12.5.
                angle += stats.Spread * i / (stats.BulletsPerShot - 1) - stats.Spread / 2;
            }
            Bullet bullet = Instantiate(Ritual.EnvironmentData.BulletPrefab).GetComponent<Bullet>();
            bullet.Initialize(shooter, shooter.transform.position, angle, stats.BulletSpeed, stats.Range, damage);
        }
    }

    public void LevelUp()
    {
        this.level = Mathf.Min(this.level + 1, MaxLevel);
    }

    public void ChangeWeaponType(WeaponType newWeaponType)
    {
        this.weaponType = newWeaponType;
        // Any change of type drops the level to 1, even a change to the same type.
        this.level = 1;
    }

    public class WeaponStats
    {
        public readonly float FirePeriod;
        public readonly float BulletSpeed;
        public readonly float Range;
        public readonly float Damage;
        public readonly int BulletsPerShot;
        public readonly float Spread;

        public WeaponStats(float firePeriod, float bulletSpeed, float range, float damage, int bulletsPerShot, float spread)
        {
            this.FirePeriod = firePeriod;
            this.BulletSpeed = bulletSpeed;
            this.Range = range;
            this.Damage = damage;
            this.BulletsPerShot = bulletsPerShot;
            this.Spread = spread;
        }
    }
}
