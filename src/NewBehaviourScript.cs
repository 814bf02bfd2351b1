using UnityEngine;

/// <summary>
/// Physics2D.gravity is global, so every Start of this component flips it again. Two instances, or
/// running this Start a second time, cancel each other out.
/// </summary>
public class NewBehaviourScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // e.g. (0, -9.81) becomes (0, 9.81).
        Physics2D.gravity = -Physics2D.gravity;
    }
}
