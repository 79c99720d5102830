/*
 * Moves a projectile in a straight line at a fixed distance per physics step and removes it once
 * it has gone past its range. The shooter calls Initialize once after instantiating, which sets
 * position, heading, speed, range and damage. Enemy reads Shooter and Damage when the bullet hits
 * it. The bullet also removes itself when the game is no longer in session.
 */
using UnityEngine;

public class Bullet : MonoBehaviour 
{
    /// <summary>
    /// Always unit length, because Initialize builds it by rotating Vector3.forward.
    /// </summary>
    private Vector3 direction;
    private float elapsedDistance;
    private Player shooter;

    // Initialized fields
    private float speed;
    private float maxDistance;
    private float damage;

    [SerializeField]
    private MeshRenderer renderer;

    public Player Shooter
    {
        get { return this.shooter; }
    }

    public float Damage
    {
        get { return this.damage; }
    }

    void FixedUpdate () 
    {
        if (Ritual.EnvironmentController.GameInSession)
        {
            // Speed is distance per FixedUpdate, not per second. With speed 1 and maxDistance 20,
            // the bullet moves 20 times and is destroyed on the 21st step, when elapsed reaches
            // 21.
            this.elapsedDistance += this.speed;
            if (this.elapsedDistance > this.maxDistance)
            {
                DestroyImmediate(this.gameObject);
            }
            else
            {
                this.transform.position += this.direction * this.speed;
            }
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    public void Initialize(Player shooter, Vector3 initialPosition, float directionAngle, float speed, float maxDistance, float damage)
    {
        this.shooter = shooter;
        this.transform.position = initialPosition;
        this.transform.rotation = Quaternion.Euler(0f, directionAngle, 0f);

        // Yawing forward by the angle gives the heading on the ground plane; for example, 90
        // points along +X.
        this.direction = Quaternion.Euler(0f, directionAngle, 0f) * Vector3.forward;

        this.speed = speed;
        this.maxDistance = maxDistance;
        this.damage = damage;

        // Needs a non-null shooter whose PlayerIndex is within PlayerColors.
        this.renderer.material.color = Ritual.EnvironmentData.PlayerColors[shooter.PlayerIndex];
    }
}
