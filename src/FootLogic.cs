/*
 * Controls the player's foot. Update reads keys, checks for ground with two downward rays and
 * reloads the scene when the foot leaves the band between two kill volumes; FixedUpdate applies
 * the physics. In the Normal state the foot buffers jumps, moves toward a target speed and applies
 * ground friction. In the Horizontal state it skips all three and turns the body by 90 degrees.
 * Space queues a backward impulse for the next physics step.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class FootLogic : MonoBehaviour
{
    [SerializeField]
    private FootState m_footState;
    [SerializeField]
    private GameObject m_body;
    private Rigidbody2D m_rigidbody;
    /// <summary>
    /// Both are found by tag in Start and read in every Update, so the scene needs objects tagged
    /// KillZVolume and KillYVolume.
    /// </summary>
    private GameObject m_killZVolume;
    private GameObject m_killYVolume;
    private bool m_isForceBack;
    private bool m_canRotate = true;
    /// <summary>
    /// Written by ButterLogic's trigger callbacks and reset to false in Start.
    /// </summary>
    public bool isTouchingButter;
    private float m_backForce = 6f;

    #region Horizontal movement
    /// <summary>
    /// Raw Horizontal axis value in [-1, 1]; written in Update and consumed in FixedUpdate.
    /// </summary>
    float direction = 1f;

    // Parameter mà game thiết kế
    private const float maxMoveVelocity = 8f;
    private const float acceleration = 10f;
    private const float deceleration = 13f;
    private const float velPower = 0.77f;
    private const float airAcceleration = 5f;
    private const float airDeceleration = 5f;
    private const float frictionRate = 0.59f;
    #endregion Horizontal movement

    #region Ground check

    bool isGround = true;

    // Game Paremeter
    private const float groundOffsetX = 0.2f;
    private const float m_offsetY = 0f;
    private const float m_groundLength = 0.6f;

    #endregion Ground check

    #region Can Rotate Check

    // Game Parameter
    private const float canRotateOffsetX = 0f;
    private const float canRotateOffsetY = 0f;
    private const float canRotateLength = 0.5f;
    #endregion Can Rotate Check

    #region Jump Parameter
    // Game Parameter
    private const float jumpForce = 9f;
    #endregion Jump Parameter

    #region  Jump Up with buffer
    // Game Paremeter
    private const float coyoteTime = 0.15f;

    float gravityScale;

    // Game Paremeter
    private const float fallGravityMultiplier = 2.5f;
    private const float lowJumpGravityMultiplier = 2.5f;
    private const float jumpUpCriticalVelocity = 2f;

    bool isJump, pressedJump;

    // Game Paremeter
    private const float jumpDelay = 0.15f;
    /// <summary>
    /// Buffered jump deadline. A W press sets it to now + 0.15 s, so landing within that window
    /// still jumps; Jump resets it to 0.
    /// </summary>
    float jumpTimer;

    #endregion Jump Up with buffer

    // Start is called before the first frame update
    void Start()
    {
        m_rigidbody = GetComponent<Rigidbody2D>();
        m_killZVolume = GameObject.FindGameObjectWithTag("KillZVolume");
        m_killYVolume = GameObject.FindGameObjectWithTag("KillYVolume");
        isTouchingButter = false;
    }

    // Update is called once per frame
    void Update()
    {
        m_canRotate = CanRotate();

        // The foot must stay strictly between the KillZVolume and KillYVolume heights; reaching or
        // passing either one reloads the scene.
        if (transform.position.y <= m_killZVolume.transform.position.y || transform.position.y >= m_killYVolume.transform.position.y)
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);

        direction = Input.GetAxisRaw("Horizontal");

        if (Input.GetKeyDown(KeyCode.W))
            jumpTimer = Time.time + jumpDelay;

        // The backward push can be queued only outside the Horizontal state, and it is applied and
        // cleared in the next FixedUpdate.
        if (Input.GetKeyDown(KeyCode.Space) && m_footState != FootState.Horizontal)
            m_isForceBack = true;

        // S toggles the state. Horizontal always returns to Normal, but entering Horizontal
        // requires CanRotate.
        if (Input.GetKeyDown(KeyCode.S))
        {
            if (m_footState == FootState.Horizontal)
                m_footState = FootState.Normal;
            else if (m_canRotate == true)
                m_footState = FootState.Horizontal;
        }
              
        // Grounded when either ray, starting 0.2 units to the right or the left of the foot, hits
        // a collider.
        isGround = IsGround(+groundOffsetX) || IsGround(-groundOffsetX);
    }
    void FixedUpdate()
    {
        switch (m_footState)
        {
            case FootState.Normal:
                m_body.transform.rotation = Quaternion.Euler(0, 0, 0f);
                IsJump();
                Move(direction);
                Friction();
                break;
            case FootState.Horizontal:
                // Horizontal forces a right-facing scale and ignores movement input, because jump,
                // move and friction run only in Normal.
                transform.localScale = new Vector3(0.5f, 0.5f, 1);
                m_body.transform.rotation = Quaternion.Euler(0, 0, 90f);
                break;
        }

        if(m_isForceBack)
        {
            // The push goes against the facing. With scale.x = 0.5 the impulse is 0.5 × 2 × 6 = 6
            // along -transform.right; with -0.5 it flips toward +right.
            m_rigidbody.AddForce(-transform.right * transform.localScale.x * 2f * m_backForce, ForceMode2D.Impulse);
            m_isForceBack = false;
        }
    }

    private void Move(float direction)
    {
        // On butter the input is halved, so full input targets 4 instead of 8 units per second.
        direction = isTouchingButter ? direction / 2f : direction;

        float targetSpeed = direction * maxMoveVelocity;
        float speedDif = targetSpeed - m_rigidbody.velocity.x;

        float accelRate;
        // On the ground a nonzero target uses rate 10 and a zero target uses 13; in the air the
        // rate is 5.
        if (isGround)
            accelRate = (Mathf.Abs(targetSpeed) > 0.01f) ? acceleration : deceleration;
        else
            accelRate = (Mathf.Abs(targetSpeed) > 0.01f) ? airAcceleration : airAcceleration;


        // Force grows less than linearly with the speed gap. Starting at rest on the ground with
        // full input, speedDif = 8 and the rate is 10, so (8 × 10)^0.77 ≈ 29.2 is applied along
        // +x.
        float movement = Mathf.Pow(Mathf.Abs(speedDif) * accelRate, velPower) * Mathf.Sign(speedDif);

        m_rigidbody.AddForce(movement * Vector2.right);

        // Facing follows the sign of the possibly halved input; zero input leaves the scale as it
        // is.
        if (direction > 0)
            transform.localScale = new Vector3(0.5f, 0.5f, 1);
        if (direction < 0)
            transform.localScale = new Vector3(-0.5f, 0.5f, 1);
    }
    private void Friction()
    {
        if (isGround && Mathf.Abs(direction) < 0.01f)
        {
            // With no input on the ground, the opposing impulse is 0.41, or the whole x speed if
            // that is smaller. At speed 3 the impulse is -0.41; at speed 0.2 it is -0.2.
            float amount = Mathf.Min(Mathf.Abs(m_rigidbody.velocity.x), Mathf.Abs(1 - frictionRate));
            amount *= Mathf.Sign(m_rigidbody.velocity.x);
            m_rigidbody.AddForce(Vector2.right * -amount, ForceMode2D.Impulse);
        }
    }

    bool IsGround(float offsetX)
    {
        if (RaycastDetect(offsetX, m_offsetY, m_groundLength, Color.red).collider != null)
            return true;
        return false;
    }
    /// <summary>
    /// Casts downward 0.6 units from the foot position shifted by the offsets, and draws the ray in
    /// the editor.
    /// </summary>
    RaycastHit2D RaycastDetect(float offsetX, float offsetY, float rayLength, Color color)
    {
        Vector2 raycastOrigin = new Vector2(transform.position.x + offsetX, transform.position.y + offsetY);
        Debug.DrawRay(raycastOrigin, Vector2.down * rayLength, color);
        return Physics2D.Raycast(raycastOrigin, Vector2.down, rayLength);
    }
    private void IsJump()
    {
        // Jumps only while a buffered press is still inside its window and the foot is grounded.
        if (jumpTimer > Time.time && isGround)
            Jump();
    }
    private void Jump()
    {
        // Butter divides the jump impulse by 1.2, so 9 becomes 7.5.
        float jumpPower = isTouchingButter ? jumpForce / 1.2f : jumpForce;

        // Vertical speed is zeroed first, so the impulse gives the same lift whether the foot was
        // rising or falling.
        m_rigidbody.velocity = new Vector2(m_rigidbody.velocity.x, 0);
        m_rigidbody.AddForce(Vector2.up * jumpPower, ForceMode2D.Impulse);

        pressedJump = false;
        jumpTimer = 0;
    }

    /// <summary>
    /// Rotation is allowed only when a 0.5-unit ray cast left from the foot position hits nothing.
    /// </summary>
    bool CanRotate()
    {
        Vector2 raycastOrigin = new Vector2(transform.position.x + canRotateOffsetX, transform.position.y + canRotateOffsetY);
        Debug.DrawRay(raycastOrigin, Vector2.right * -canRotateLength, Color.red);
        if (Physics2D.Raycast(raycastOrigin, -Vector2.right, canRotateLength).collider != null)
            return false;
        return true;
    }
}
