/*
 * A trigger that, when the player enters, turns the level upside down over 0.75 seconds, reverses
 * gravity and removes the foot object, then activates the head and win zone and destroys itself.
 * Start sets up the first phase: foot shown, head and win zone hidden, gravity pointing down at
 * 20.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WinningLogic : MonoBehaviour
{
    [SerializeField]
    GameObject m_level;
    [SerializeField]
    GameObject m_winZone;
    [SerializeField]
    GameObject m_head;
    [SerializeField]
    GameObject m_foot;

    AudioSource m_audioSource;
    AudioClip m_revolve;

    // Start is called before the first frame update
    private void Start()
    {
        m_audioSource = GetComponent<AudioSource>();
        m_revolve = Resources.Load<AudioClip>("Revolve");

        m_foot.SetActive(true);
        m_head.SetActive(false);
        m_winZone.SetActive(false);

        // Gravity is global to all 2D physics, so this downward value holds for every body until
        // the trigger sets it upward.
        Physics2D.gravity = new Vector2(0, -20f);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            StartCoroutine(LevelRevolve(-180f, 0.75f));
            StartCoroutine(InstantiatePlayer(0.75f));

            if (m_audioSource)
            {
                m_audioSource.PlayOneShot(m_revolve);
            }
            Object.Destroy(m_foot.gameObject);

            Physics2D.gravity = new Vector2(0, 20f);
        }
    }

    private IEnumerator LevelRevolve(float zRotation, float seconds)
    {
        // The turn always starts from zero rotation, not from the level's current rotation.
        Vector3 originalRotation = Vector3.zero;
        Vector3 newRotation = new Vector3(originalRotation.x, originalRotation.y, zRotation);

        float t = 0f;
        // Lerp clamps t to the 0 to 1 range, so the last frame, where t passes 1, sets exactly
        // -180 degrees.
        while (t <= 1.0f)
        {
            t += Time.deltaTime / seconds;

            m_level.transform.rotation = Quaternion.Euler(Vector3.Lerp(originalRotation, newRotation, t));
            yield return null;
        }
    }

    private IEnumerator InstantiatePlayer(float time)
    {
        yield return new WaitForSeconds(time);

        m_head.SetActive(true);
        m_winZone.SetActive(true);
        Object.Destroy(gameObject);
    }
}
