/*
 * A pickup that gives its configured effect to the first player clone that touches it and then
 * destroys itself. It also destroys itself after more than fifteen seconds of in-session time, or
 * on the next physics step once no game is in session. A weapon pickup levels up the player's
 * weapon if it is already that type and otherwise switches the weapon to it.
 */
using UnityEngine;

public class Powerup : MonoBehaviour 
{
	#region Constants

	private const float LifeAlarm = 15f;

	#endregion Constants

	#region Properties and public fields

	#endregion Properties and public fields

	#region SerializeFields

	[SerializeField]
	private PowerupType powerupType;

	#endregion SerializeFields

	#region Member variables

	private bool acquired = false;
	private float lifeTimer = 0;

	#endregion Member variables

	#region Constructors

	#endregion Constructors

	#region Static methods

	#endregion Static methods

	#region Instance methods

	private void FixedUpdate()
	{
		if (Ritual.EnvironmentController.GameInSession) {
			// Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so this counts
			// physics time only while a session runs.
			lifeTimer += Time.deltaTime;
			if(lifeTimer > LifeAlarm) {
				lifeTimer = 0;
				Destroy (gameObject);
			}
		} else {
			Destroy (gameObject);
		}
	}

	/// <summary>
	/// Raises the trigger enter event.
	/// If the player collides with this powerup, then grant a power up to them.
	/// </summary>
	/// <param name="col">Col.</param>
	public void OnTriggerEnter(Collider col)
	{
		// Only objects named as instantiated Player prefab clones can pick this up.
		if (col.gameObject.name == "Player(Clone)")
		{
			// Destroy takes effect at the end of the frame, so this flag stops a second trigger in
			// the same frame from granting the effect again.
			if (!acquired) {
				Player p = col.gameObject.GetComponent<Player>();
				switch (powerupType)
				{
				case PowerupType.Health:
				{
					// Heals by a fixed 25 whatever the player's current health.
					p.Heal (25);
					break;
				}
				case PowerupType.SpeedGun:
				{
					if(p.Weapon.WeaponType == WeaponType.SpeedGun) {
						p.Weapon.LevelUp();
					} else {
						p.Weapon.ChangeWeaponType(WeaponType.SpeedGun);
					}
					break;
				}
				case PowerupType.SpreadGun:
				{
					if(p.Weapon.WeaponType == WeaponType.SpreadGun) {
						p.Weapon.LevelUp();
					} else {
						p.Weapon.ChangeWeaponType(WeaponType.SpreadGun);
					}
					break;
				}
				case PowerupType.ShotGun:
				{
					if(p.Weapon.WeaponType == WeaponType.Shotgun) {
						p.Weapon.LevelUp();
					} else {
						p.Weapon.ChangeWeaponType(WeaponType.Shotgun);
					}
					break;
				}
				}
				
				acquired = true;
				Destroy (gameObject);
			}
        }
    }

	#endregion Instance methods
}
