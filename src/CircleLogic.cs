/*
 * Pushes a body sideways from mouse movement. Update locks the cursor and stores the raw Mouse X
 * axis, and FixedUpdate turns the latest value into a horizontal force scaled by MovementSpeed and
 * the fixed timestep.
 */
using UnityEngine;

public class CircleLogic : MonoBehaviour
{
    public float MovementSpeed = 100f;
    public float CriticalValue;
    private Rigidbody2D m_rigidbody;
    private float m_horizontalInput;
    private float m_squeezeSize;
    private Vector2 m_movement;

    // Start is called before the first frame update
    void Start()
    {
        m_rigidbody = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {

        Cursor.lockState = CursorLockMode.Locked;
        m_horizontalInput = Input.GetAxisRaw("Mouse X");
    }

    void FixedUpdate()
    {
        m_movement = new Vector2(m_horizontalInput * Time.fixedDeltaTime * MovementSpeed, 0);
        m_rigidbody.AddForce(m_movement);
    }
    private void UpdateSqueezeCircle()
    {
        
    }
}
