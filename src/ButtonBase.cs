/*
 * A switch that a bullet triggers to slide a platform from a start point to an end point over one
 * second. A bullet entering the trigger sets the activated flag and plays a clip loaded from
 * Resources in Start. Update then starts one slide coroutine. Update also clears the flag whenever
 * the platform is nearer the end than the start, so once the platform rests at the end, further
 * hits do nothing.
 */
using UnityEngine;
using System.Collections;

public class ButtonBase : MonoBehaviour
{
    private bool m_isActivated;
    private bool m_isMoving;
    
    [SerializeField]
    private GameObject m_movingPlatform;
    [SerializeField]
    private Transform m_endTransform;
    [SerializeField]
    private Transform m_startTransform;

    private AudioSource m_audioSource;
    private AudioClip m_activatedSound;

    // Start is called before the first frame update
    void Start()
    {
        m_audioSource = GetComponent<AudioSource>();
        m_activatedSound = Resources.Load<AudioClip>("ShootButton");
    }

    // Update is called once per frame
    void Update()
    {
        if(!IsMovingPlatformOnStartPosition())
        {
            m_isActivated = false;
        }

        // One slide per activation: a coroutine started each frame would fight the first one.
        if (m_isActivated && !m_isMoving)
        {
            m_isMoving = true;
            StartCoroutine(MovingToPosition(m_startTransform, m_endTransform, 1f));
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision != null && collision.tag == "Bullet" && m_isActivated == false)
        {
            m_isActivated = true;
            m_audioSource.PlayOneShot(m_activatedSound);
        }
    }

    private IEnumerator MovingToPosition(Transform fromPosition,Transform toPosition, float seconds)
    {
        Vector3 originalPos = fromPosition.position;
        Vector3 newPostion = toPosition.position;

        float t = 0f;
        // t grows by each frame's share of the duration. With seconds = 1 at 60 fps it rises about
        // 0.0167 per frame, so the loop runs about 60 frames. Lerp clamps any t above 1 to the end
        // point.
        while (t <= 1.0)
        {
            t += Time.deltaTime / seconds;
            m_movingPlatform.transform.position = Vector3.Lerp(originalPos, newPostion, t);
            yield return null;
        }

        m_isActivated = false;
        m_isMoving = false;
    }

    /// <summary>
    /// Returns true when the platform is at least as close to the start point as to the end point,
    /// measured in 2D; a tie counts as start.
    /// </summary>
    private bool IsMovingPlatformOnStartPosition()
    {
        float distanceFromMovingPlatformToEndPos = Vector2.Distance(m_movingPlatform.transform.position, m_endTransform.position);
        float distanceFromMovingPlatformToStartPos = Vector2.Distance(m_movingPlatform.transform.position, m_startTransform.position);
        if (distanceFromMovingPlatformToEndPos <  distanceFromMovingPlatformToStartPos)
        {
            return false;
        }

        return true;
    }
}
