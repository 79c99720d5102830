/*
 * Controls one player character, using either keyboard and mouse or gamepad axes whose names end
 * in the player number. The player turns to aim, moves on the ground plane clamped inside the
 * camera view, and fires its weapon. When this player is the ritual performer standing on the
 * ritual platform, shooting is blocked and four buttons send formula pieces to
 * EnvironmentController. TakeDamage applies enemy damage, flashes the mesh red and opens a short
 * invulnerability window that Update closes. Initialize must run after instantiation to set the
 * index, health and HUD.
 */
using UnityEngine;

public class Player : MonoBehaviour 
{
    // Maximum movement speed
    private const float Speed = 0.5f;

    // Amount of pixels to keep between the player and the screen bounds
    private const float CameraPositionOffset = 25f;

    // Maximum and initial health
    private const float InitialHealth = 100f;

    // Amount of time each player is damaged
    private const float TakeDamageAlarm = 0.5f;

    [SerializeField]
    private MeshRenderer playerNumberIndicator;

    [SerializeField]
    private Weapon weapon;

    [SerializeField]
    private MeshRenderer playerMeshRenderer;

    [SerializeField]
    private GameObject usePlatformIcon;

    [SerializeField]
    private int playerIndex;

    [SerializeField]
    private float health;

    [SerializeField]
    private int kills;

    /// <summary>
    /// Seconds since the last hit, counted only while canTakeDamage is false.
    /// </summary>
    private float takeDamageCooldown;
    /// <summary>
    /// Starts false and Initialize does not set it, so a new player cannot be hurt until Update has
    /// run for 0.5 s.
    /// </summary>
    private bool canTakeDamage;

    // ***** Properties ***** //

    public Weapon Weapon
    {
        get { return this.weapon; }
    }

    public int PlayerIndex
    {
        get { return this.playerIndex; }
    }

    public int PlayerNumber
    {
        // One-based, and appended to input axis and button names such as "LeftStickX1".
        get { return this.playerIndex + 1; }
    }

    public float Health
    {
        get { return this.health; }
    }

    public float HealthPercentage
    {
        // Normally 0 to 1, for example 60 health gives 0.6. It goes negative after a hit that
        // overshoots zero.
        get { return this.health / InitialHealth; }
    }

    public bool Alive
    {
        get { return this.health > 0; }
    }

    public int Kills
    {
        get { return this.kills; }
    }

    // ***** Unity Methods ***** //

    private void Start()
    {
        // 90 − atan2(z, x) converts a ground-plane direction into Unity's yaw, where 0 faces +Z
        // and angles grow clockwise seen from above. For back (0, 0, −1), atan2 gives −90°, so the
        // yaw is 180 and the player faces −Z.
        this.transform.rotation = Quaternion.Euler(0f, 90f - Mathf.Atan2(Vector3.back.z, Vector3.back.x) * Mathf.Rad2Deg, 0f);
    }

    private void Update()
    {
        if (Ritual.EnvironmentController.GameInSession)
        {
            if (this.Alive)
            {
                if (!Ritual.IsKeyboard)
                {
                    Vector3 rightStickRotation = Vector3.zero;
                    // A positive Y axis value maps to −Z.
                    rightStickRotation += Vector3.right * Input.GetAxis("RightStickX" + this.PlayerNumber);
                    rightStickRotation += Vector3.back * Input.GetAxis("RightStickY" + this.PlayerNumber);
                    // A centred stick keeps the last heading instead of snapping back to a
                    // default.
                    if (rightStickRotation != Vector3.zero)
                    {
                        this.transform.rotation = Quaternion.Euler(0f, 90f - Mathf.Atan2(rightStickRotation.z, rightStickRotation.x) * Mathf.Rad2Deg, 0f);
                    }

                    // Shooting is blocked only for the current performer while on the platform;
                    // everyone else can still fire.
                    if (!Ritual.EnvironmentController.PlayerInRitualPlatform || this != Ritual.EnvironmentController.NextRitualPerformer)
                    {
                        // Fires while the trigger axis is below −0.1; values between −0.1 and 0
                        // are ignored.
                        if (Input.GetAxis("RightTrigger" + this.PlayerNumber) < -0.1f)
                        {
                            this.weapon.Shoot(this);
                        }
                    }

                    // GetButtonDown is true only on the frame of the press, so holding a button
                    // sends one piece. Two buttons pressed on the same frame send two pieces in A,
                    // B, X, Y order.
                    if (Ritual.EnvironmentController.PlayerInRitualPlatform && this == Ritual.EnvironmentController.NextRitualPerformer)
                    {
                        // A button
                        if (Input.GetButtonDown("A" + this.PlayerNumber))
                        {
                            Debug.Log("Player " + this.PlayerNumber + " PRESSED A");
                            Ritual.EnvironmentController.PerformRitualSequencePiece(FormulaPiece.A);
                        }
                        // B button
                        if (Input.GetButtonDown("B" + this.PlayerNumber))
                        {
                            Debug.Log("Player " + this.PlayerNumber + " PRESSED B");
                            Ritual.EnvironmentController.PerformRitualSequencePiece(FormulaPiece.B);
                        }
                        //X button
                        if (Input.GetButtonDown("X" + this.PlayerNumber))
                        {
                            Debug.Log("Player " + this.PlayerNumber + " PRESSED C");
                            Ritual.EnvironmentController.PerformRitualSequencePiece(FormulaPiece.X);
                        }
                        // Y button
                        if (Input.GetButtonDown("Y" + this.PlayerNumber))
                        {
                            Debug.Log("Player " + this.PlayerNumber + " PRESSED D");
                            Ritual.EnvironmentController.PerformRitualSequencePiece(FormulaPiece.Y);
                        }
                    }
                }
                else
                {
                    // A screen-space vector from the player to the cursor; screen y takes the role
                    // that z has in the stick branch.
                    Vector3 mouseRotation = Input.mousePosition - Ritual.EnvironmentData.EnvironmentCamera.WorldToScreenPoint(this.transform.position);
                    this.transform.rotation = Quaternion.Euler(0f, 90f - Mathf.Atan2(mouseRotation.y, mouseRotation.x) * Mathf.Rad2Deg, 0f);

                    if (!Ritual.EnvironmentController.PlayerInRitualPlatform || this != Ritual.EnvironmentController.NextRitualPerformer)
                    {
                        if (Input.GetKey(KeyCode.Mouse0))
                        {
                            this.weapon.Shoot(this);
                        }
                    }

                    if (Ritual.EnvironmentController.PlayerInRitualPlatform && this == Ritual.EnvironmentController.NextRitualPerformer)
                    {
                        // Z button
                        if (Input.GetKeyDown(KeyCode.Z))
                        {
                            Debug.Log("Player " + this.PlayerNumber + " PRESSED A");
                            Ritual.EnvironmentController.PerformRitualSequencePiece(FormulaPiece.A);
                        }
                        // X button
                        if (Input.GetKeyDown(KeyCode.X))
                        {
                            Debug.Log("Player " + this.PlayerNumber + " PRESSED B");
                            Ritual.EnvironmentController.PerformRitualSequencePiece(FormulaPiece.B);
                        }
                        // C button
                        if (Input.GetKeyDown(KeyCode.C))
                        {
                            Debug.Log("Player " + this.PlayerNumber + " PRESSED C");
                            Ritual.EnvironmentController.PerformRitualSequencePiece(FormulaPiece.X);
                        }
                        // V button
                        if (Input.GetKeyDown(KeyCode.V))
                        {
                            Debug.Log("Player " + this.PlayerNumber + " PRESSED D");
                            Ritual.EnvironmentController.PerformRitualSequencePiece(FormulaPiece.Y);
                        }
                    }
                }

                // Closes the invulnerability window 0.5 s after a hit and clears the red tint. It
                // never runs once the player is dead.
                if (!this.canTakeDamage)
                {
                    this.takeDamageCooldown += Time.deltaTime;
                    if (this.takeDamageCooldown > TakeDamageAlarm)
                    {
                        this.playerMeshRenderer.material.color = Color.white;
                        this.canTakeDamage = true;
                    }
                }
            }
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    void FixedUpdate()
    {
        if (Ritual.EnvironmentController.GameInSession)
        {
            if (this.Alive)
            {
                if (!Ritual.IsKeyboard)
                {
                    Vector3 leftStickMovement = Vector3.zero;
                    leftStickMovement += Vector3.right * Input.GetAxis("LeftStickX" + this.PlayerNumber);
                    leftStickMovement += Vector3.back * Input.GetAxis("LeftStickY" + this.PlayerNumber);

                    // Analog movement scales with stick deflection, up to Speed per physics step.
                    Vector3 newPosition = this.transform.position + leftStickMovement * Player.Speed;
                    // Clamping happens in screen space. The point is projected to pixels, held at
                    // least 25 px from each edge, and then unprojected with the same depth.
                    Vector3 screenPosition = Ritual.EnvironmentData.EnvironmentCamera.WorldToScreenPoint(newPosition);
                    if (screenPosition.x < CameraPositionOffset)
                    {
                        screenPosition.x = CameraPositionOffset;
                    }
                    if (screenPosition.y < CameraPositionOffset)
                    {
                        screenPosition.y = CameraPositionOffset;
                    }
                    if (screenPosition.x > Ritual.EnvironmentData.EnvironmentCamera.pixelWidth - CameraPositionOffset)
                    {
                        screenPosition.x = Ritual.EnvironmentData.EnvironmentCamera.pixelWidth - CameraPositionOffset;
                    }
                    if (screenPosition.y > Ritual.EnvironmentData.EnvironmentCamera.pixelHeight - CameraPositionOffset)
                    {
                        screenPosition.y = Ritual.EnvironmentData.EnvironmentCamera.pixelHeight - CameraPositionOffset;
                    }
                    newPosition = Ritual.EnvironmentData.EnvironmentCamera.ScreenToWorldPoint(screenPosition);
                    // Pins height to 0 so the player stays on the ground plane after the round
                    // trip through the camera.
                    this.transform.position = new Vector3(newPosition.x, 0f, newPosition.z);
                }
                else
                {
                    Vector3 keyboardMovement = Vector3.zero;
                    // Each key adds Speed here, but the vector is normalized below, so only its
                    // direction counts. Opposite keys cancel to zero, and a diagonal such as A+W
                    // moves 0.5 units, the same as a single key.
                    if (Input.GetKey(KeyCode.A))
                    {
                        keyboardMovement += Vector3.left * Player.Speed;
                    }
                    if (Input.GetKey(KeyCode.D))
                    {
                        keyboardMovement += Vector3.right * Player.Speed;
                    }
                    if (Input.GetKey(KeyCode.W))
                    {
                        keyboardMovement += Vector3.forward * Player.Speed;
                    }
                    if (Input.GetKey(KeyCode.S))
                    {
                        keyboardMovement += Vector3.back * Player.Speed;
                    }

                    Vector3 newPosition = this.transform.position + keyboardMovement.normalized * Player.Speed;
                    Vector3 screenPosition = Ritual.EnvironmentData.EnvironmentCamera.WorldToScreenPoint(newPosition);
                    if (screenPosition.x < CameraPositionOffset)
                    {
                        screenPosition.x = CameraPositionOffset;
                    }
                    if (screenPosition.y < CameraPositionOffset)
                    {
                        screenPosition.y = CameraPositionOffset;
                    }
                    if (screenPosition.x > Ritual.EnvironmentData.EnvironmentCamera.pixelWidth - CameraPositionOffset)
                    {
                        screenPosition.x = Ritual.EnvironmentData.EnvironmentCamera.pixelWidth - CameraPositionOffset;
                    }
                    if (screenPosition.y > Ritual.EnvironmentData.EnvironmentCamera.pixelHeight - CameraPositionOffset)
                    {
                        screenPosition.y = Ritual.EnvironmentData.EnvironmentCamera.pixelHeight - CameraPositionOffset;
                    }
                    newPosition = Ritual.EnvironmentData.EnvironmentCamera.ScreenToWorldPoint(screenPosition);
                    this.transform.position = new Vector3(newPosition.x, 0f, newPosition.z);
                }
            }
        }
    }

    public void Initialize(int index)
    {
        // Indices outside 0 to 3 throw before any state is changed.
        if (index < 0 || index > 3)
        {
            throw new UnityException("InvalidPlayerIndex");
        }

        this.playerIndex = index;

        Debug.Log("Player " + index + " initialized as player" + this.PlayerNumber);

        // A fresh start each game: health returns to full and kills reset.
        this.health = Player.InitialHealth;
        this.kills = 0;
        Ritual.EnvironmentData.PlayerHUDPanels[this.playerIndex].UpdatePanel();

        this.playerNumberIndicator.material.color = Ritual.EnvironmentData.PlayerColors[this.playerIndex];
    }

    public void TakeDamage(Enemy enemy)
    {
        if (this.canTakeDamage)
        {
            // Health can drop below zero. With 100 health and a Large enemy dealing 40, the player
            // goes to 60, then 20, then −20 and dies on the third hit.
            Debug.Log("TAKING " + enemy.Damage + " DAMAGE");
            this.health -= enemy.Damage;
            // The death is reported before the HUD refresh and the cooldown setup; they still run
            // for the dead player.
            if (this.health <= 0)
            {
                Ritual.EnvironmentController.PlayerKilled(this, enemy);
            }
            Ritual.EnvironmentData.PlayerHUDPanels[this.playerIndex].UpdatePanel();

            // With this false and Alive false, Update never reopens the window, so a death is
            // reported only once.
            this.canTakeDamage = false;
            this.takeDamageCooldown = 0;
            this.playerMeshRenderer.material.color = Color.red;
        }
    }

    public void Heal(int amount)
    {
        // Clamped to InitialHealth, so healing never exceeds 100.
        this.health += amount;
        if (this.health > Player.InitialHealth)
        {
            this.health = Player.InitialHealth;
        }

        Ritual.EnvironmentData.PlayerHUDPanels[this.playerIndex].UpdatePanel();
    }

    public void AddKill()
    {
        this.kills++;

        Ritual.EnvironmentData.PlayerHUDPanels[this.playerIndex].UpdatePanel();
    }

    public void SetAsNextRitualPerformer()
    {
        this.usePlatformIcon.SetActive(true);
    }

    public void UnsetAsNextRitualPerformer()
    {
        this.usePlatformIcon.SetActive(false);
    }
}
