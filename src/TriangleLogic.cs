/*
 * Rotates a body while Fire1 or Fire2 is held. Update records a direction each frame; when both
 * are held Fire2 wins, because it is checked last. The next FixedUpdate turns the body and clears
 * the request.
 */
using UnityEngine;

public class TriangleLogic : MonoBehaviour
{
    public float rotateSpeed = 100f;
    private Rigidbody2D m_rigidbody;
    private bool m_isRotate;
    private float m_rotateDirection;

    // Start is called before the first frame update
    void Start()
    {
        m_rigidbody = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButton("Fire1"))
        {
            m_isRotate = true;
            m_rotateDirection = -1f;
        }
        if (Input.GetButton("Fire2"))
        {
            m_isRotate = true;
            m_rotateDirection = 1f;
        }
    }

    void FixedUpdate()
    {
        if (m_isRotate)
        {
            // Rigidbody2D rotation is in degrees, so with rotateSpeed 100 and a 0.02 s step each
            // step turns 2 degrees.
            m_rigidbody.MoveRotation(m_rigidbody.rotation + m_rotateDirection * rotateSpeed * Time.fixedDeltaTime);
            m_isRotate = false;
        }
    }
}
