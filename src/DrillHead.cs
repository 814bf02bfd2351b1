using UnityEngine;

public class DrillHead : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Only objects tagged exactly "DestroyableBlock" are removed. Destroy takes effect at the end
    /// of the frame.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.tag == "DestroyableBlock")
        {
            Destroy(collision.gameObject);
        }
    }
}
