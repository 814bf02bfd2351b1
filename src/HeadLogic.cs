/*
 * Controls the player's head, which recoils when it shoots. Update runs raycasts for butter,
 * overhead contact and shooting room, then reads Space and S. It also sets the rotation, the
 * facing and whether the sibling GunHead may fire, according to the Vertical or Horizontal state.
 * FixedUpdate applies the queued recoil impulse, moves the head and cancels its gravity while it
 * touches butter, and applies friction on every step.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class HeadLogic : MonoBehaviour
{
    /// <summary>
    /// Refreshed each Update; true only when one of two upward rays hits a collider that carries
    /// ButterLogic.
    /// </summary>
    public bool m_isTouchingButter;
    /// <summary>
    /// True when an upward 1-unit ray from either of two points hits any collider.
    /// </summary>
    public bool isTouchingGround;
    public bool canShootHorizontally;
    public bool m_canRotateHorizontal = true;
    public bool m_canRotateVertical = true;

    private Rigidbody2D m_rigidbody;
    private GunHead m_gunHead;
    [SerializeField]
    private CounterHeadState m_headState;
    [SerializeField]
    private GameObject m_body;
    private float m_horizontalInput;
    private float m_moveSpeed;
    /// <summary>
    /// The x scale saved on entering Horizontal and restored on returning to Vertical.
    /// </summary>
    private float m_currentDirection = 1f;
    private bool m_isShoot;

    private const float canShootHorizontalOffsetX = 0.2f;
    private const float canShootHorizontalOffset_X = -0.5f;
    private const float M_BUTTEROFFSETY = -0.3f;
    private const float M_BACKFORCE = 6f;
    private const float M_JUMPMULTIPLIER = 1.5f;
    private const float M_JUMPFORCE = 9f;
    private const float M_RAYLENGTH = 1f;
    private const float M_OFFSETX = 0.3f;
    private const float M_OFFSETY = 0f;
    private const float M_CANROTATEOFFSETX = 0f;
    private const float M_CANROTATEOFFSETY = 0f;
    private const float M_CANROTATELENGTH = 0.5f;
    private const float M_MAXVELOCITY = 8f;
    private const float M_ACCELERATION = 10f;
    private const float M_DECCELERATION = 13f;
    private const float M_VELPOWER = 0.77f;
    private const float M_FRICTIONRATE = 0.59f;


    // Start is called before the first frame update
    void Start()
    {
        m_rigidbody = GetComponent<Rigidbody2D>();
        m_gunHead = GetComponent<GunHead>();

        m_currentDirection = gameObject.transform.localScale.x;
    }

    // Update is called once per frame
    void Update()
    {
        m_canRotateHorizontal = CanRotateToHorizontal();
        // The butter rays start 0.3 below the head at x offsets +0.3 and -0.3.
        m_isTouchingButter = IsTouchingButter(M_OFFSETX) || IsTouchingButter(M_BUTTEROFFSETY);
        if (!m_isTouchingButter)
        {
            m_rigidbody.gravityScale = 0.5f;
        }

        // Uses x offsets -0.3 and +0.3 with no y offset.
        isTouchingGround = (IsTouchingGround(M_BUTTEROFFSETY) || IsTouchingGround(M_OFFSETX));

        // Uses x offsets +0.2 and -0.5.
        canShootHorizontally = CanShootHorizontally(canShootHorizontalOffsetX) || CanShootHorizontally(canShootHorizontalOffset_X);

        if (Input.GetKeyDown(KeyCode.Space))
        {
            if(m_headState == CounterHeadState.Vertical)
            {
                m_isShoot = true;
            }
            else if(m_headState == CounterHeadState.Horizontal && isTouchingGround)
            {
                m_isShoot = true;
            }
        }

        if (Input.GetKeyDown(KeyCode.S))
        {
            // Leaving Horizontal restores the saved x scale and sets y and z to 0.5. Entering
            // Horizontal saves the current x scale and is allowed only if CanRotateToHorizontal
            // passes.
            if (m_headState == CounterHeadState.Horizontal)
            {
                m_headState = CounterHeadState.Vertical;
                transform.localScale = new Vector3(m_currentDirection, 0.5f, 0.5f);
            }
            else if (m_canRotateHorizontal && m_headState == CounterHeadState.Vertical)
            {
                m_currentDirection = transform.localScale.x;
                m_headState = CounterHeadState.Horizontal;
            }
        }

        switch (m_headState)
        {
            case CounterHeadState.Vertical:
                transform.rotation = Quaternion.Euler(0, 0, 0f);
                m_body.transform.rotation = Quaternion.Euler(0, 0, 0f);
                m_gunHead.canShoot = true;
                // The input is negated, so pressing right gives -1 both for facing and for
                // movement on butter.
                m_horizontalInput = -Input.GetAxisRaw("Horizontal");
                Flip(m_horizontalInput);
                break;
            case CounterHeadState.Horizontal:
                transform.rotation = Quaternion.Euler(0, 0, 90f);
                m_body.transform.rotation = Quaternion.Euler(0, 0, 0f);
                // In Horizontal the gun may fire only when CanShootHorizontally finds a hit, and
                // the facing is forced to the right.
                m_gunHead.canShoot = canShootHorizontally;
                m_horizontalInput = 0;
                Flip(1);
                break;
        }
    }

    private void FixedUpdate()
    {
        if(m_isShoot)
        {
            m_isShoot = false;
            switch(m_headState)
            {
                case CounterHeadState.Vertical:
                    // The vertical recoil is skipped once |x speed| exceeds 8. Otherwise it pushes
                    // against the facing: scale.x 0.5 gives 0.5 × 2 × 6 = 6 along
                    // -transform.right.
                    if(Mathf.Abs(m_rigidbody.velocity.x) <= M_MAXVELOCITY)
                    {
                        m_rigidbody.AddForce(-transform.right * transform.localScale.x * 2f * M_BACKFORCE, ForceMode2D.Impulse);
                    }
                    break;

                case CounterHeadState.Horizontal:
                    // At 90 degrees, -transform.right points toward world -y, so this impulse of 6
                    // × 1.5 = 9 acts along -y, with no scale factor.
                    m_rigidbody.AddForce(-transform.right * M_BACKFORCE * M_JUMPMULTIPLIER, ForceMode2D.Impulse);
                    break;
            }
        }

        // On butter, vertical speed and gravity are zeroed every physics step while input moves
        // the head; off butter, gravity returns to 0.5.
        if(m_isTouchingButter)
        {
            Move(m_horizontalInput);
            m_rigidbody.velocity = new Vector2(m_rigidbody.velocity.x, 0);
            m_rigidbody.gravityScale = 0;
        }
        else
        {
            m_rigidbody.gravityScale = 0.5f;
        }
        // Runs on every step whatever the input or state, unlike FootLogic's ground-only friction.
        Friction();
    }



    private bool IsTouchingGround( float offset)
    {
        Vector2 raycastOrigin = new Vector2(transform.position.x + offset, transform.position.y + M_OFFSETY);
        Debug.DrawRay(raycastOrigin, Vector2.up * M_RAYLENGTH, Color.red);
        RaycastHit2D raycastHit2D = Physics2D.Raycast(raycastOrigin, Vector2.up, M_RAYLENGTH);
        if (raycastHit2D.collider != null)
        {

            return true;
        }
        return false;
    }
    private bool IsTouchingButter(float offset)
    {
        Vector2 raycastOrigin = new Vector2(transform.position.x + offset, transform.position.y + M_BUTTEROFFSETY);
        Debug.DrawRay(raycastOrigin, Vector2.up * M_RAYLENGTH, Color.red);
        RaycastHit2D raycastHit2D = Physics2D.Raycast(raycastOrigin, Vector2.up, M_RAYLENGTH);
        if (raycastHit2D.collider != null && raycastHit2D.collider.GetComponent<ButterLogic>() != null)
        {
           
            return true;
        }
        return false;
    }

    private void Flip(float direction)
    {
        if (direction > 0)
            transform.localScale = new Vector3(0.5f, 0.5f, 1);
        if (direction < 0)
            transform.localScale = new Vector3(-0.5f, 0.5f, 1);
    }

    private void Move(float direction)
    {
        float targetSpeed = direction * M_MAXVELOCITY;
        float speedDif = targetSpeed - m_rigidbody.velocity.x;

        // A nonzero target uses rate 10 and zero uses 13. With no input at x speed 4, (4 ×
        // 13)^0.77 ≈ 21 pushes back toward zero.
        float accelRate = (Mathf.Abs(targetSpeed) > 0.01f) ? M_ACCELERATION : M_DECCELERATION;

        float movement = Mathf.Pow(Mathf.Abs(speedDif) * accelRate, M_VELPOWER) * Mathf.Sign(speedDif);

        m_rigidbody.AddForce(movement * Vector2.right);
    }
    private void Friction()
    {
        // The opposing impulse is capped at 0.41: at speed 3 it is -0.41, and at speed 0.2 it is
        // -0.2.
        float amount = Mathf.Min(Mathf.Abs(m_rigidbody.velocity.x), Mathf.Abs(1 - M_FRICTIONRATE));
        amount *= Mathf.Sign(m_rigidbody.velocity.x);
        m_rigidbody.AddForce(Vector2.right * -amount, ForceMode2D.Impulse);
    }

    /// <summary>
    /// Rotation is blocked only when a 0.5-unit ray cast left hits something not tagged
    /// SwingCollider; no hit or a SwingCollider hit allows it.
    /// </summary>
    bool CanRotateToHorizontal()
    {
        Vector2 raycastOrigin = new Vector2(transform.position.x + M_CANROTATEOFFSETX, transform.position.y + M_CANROTATEOFFSETY);
        Debug.DrawRay(raycastOrigin, Vector2.right * -M_CANROTATELENGTH, Color.blue);
        RaycastHit2D raycastHit2D = Physics2D.Raycast(raycastOrigin, -Vector2.right, M_CANROTATELENGTH);

        if (raycastHit2D.collider != null)
        {
            if (raycastHit2D.collider.gameObject.tag == "SwingCollider")
                return true;
            return false;
        }

        return true;
        
    }


    /// <summary>
    /// Casts the same 1-unit upward ray as IsTouchingGround, from the given x offset.
    /// </summary>
    private bool CanShootHorizontally(float offset)
    {
        Vector2 raycastOrigin = new Vector2(transform.position.x + offset, transform.position.y + M_OFFSETY);
        Debug.DrawRay(raycastOrigin, Vector2.up * M_RAYLENGTH, Color.green);
        RaycastHit2D raycastHit2D = Physics2D.Raycast(raycastOrigin, Vector2.up, M_RAYLENGTH);
        if (raycastHit2D.collider != null)
        {

            return true;
        }
        return false;
    }
}
