/*
 * Makes a trigger area act as butter for the player. A head that enters loses its vertical
 * velocity and its gravity, and gets gravity 1 back on exit. A foot has isTouchingButter set on
 * entry and cleared on exit; FootLogic reads that flag to halve movement and weaken jumps.
 */
using UnityEngine;

public class ButterLogic : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision != null && collision.tag == "Player")
        {
            // The head test runs first, so an object carrying both components is treated only as a
            // head.
            if(collision.gameObject.GetComponent<HeadLogic>() != null)
            {
                Rigidbody2D rb = collision.gameObject.GetComponent<Rigidbody2D>();
                rb.velocity = new Vector2(rb.velocity.x, 0);
                rb.gravityScale = 0;
            }
            else if(collision.gameObject.GetComponent<FootLogic>() != null)
            {
                collision.gameObject.GetComponent<FootLogic>().isTouchingButter = true;
            }
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision != null && collision.tag == "Player")
        {
            if (collision.gameObject.GetComponent<HeadLogic>() != null)
            {
                collision.gameObject.GetComponent<Rigidbody2D>().gravityScale = 1;
            }
            else if (collision.gameObject.GetComponent<FootLogic>() != null)
            {
                collision.gameObject.GetComponent<FootLogic>().isTouchingButter = false;
            }
        }
    }
}
