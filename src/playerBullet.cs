/*
 * A projectile that flies along its up direction at bulletSpeed and destroys itself after 0.6
 * seconds; on touching a trigger it removes blocks tagged DestroyableBlock, and it removes itself
 * unless the contact was tagged Player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class playerBullet : MonoBehaviour
{
    Rigidbody2D rb;
    public float bulletSpeed;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        rb.velocity = transform.up * bulletSpeed;

        StartCoroutine(DestroyItself(.6f));
    }

    private IEnumerator DestroyItself(float time)
    {
        yield return new WaitForSeconds(time);

        if (gameObject) {
            Object.Destroy(gameObject);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision)
        {
            if (collision.tag == "DestroyableBlock")
            {
                Object.Destroy(collision.gameObject);
            }
        }

        // Any contact not tagged Player, including a block just destroyed, also removes the
        // bullet.
        if (collision.tag != "Player")
        {
            Object.Destroy(gameObject);
        }
    }
}
