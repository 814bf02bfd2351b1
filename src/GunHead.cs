using UnityEngine;

/// <summary>
/// Spawns a bullet on Space while canShoot is set. HeadLogic rewrites canShoot every frame.
/// </summary>
public class GunHead : MonoBehaviour
{
    public GameObject bullet;
    public Transform bulletPos;
    public bool canShoot = true;

    private AudioSource m_audioSource;
    private AudioClip m_shootSound;

    // Start is called before the first frame update
    void Start()
    {
        m_audioSource = GetComponent<AudioSource>();
        m_shootSound = Resources.Load<AudioClip>("Shoot");
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space) && canShoot)
        {
            // The bullet takes the spawn point's position and rotation.
            Instantiate(bullet, bulletPos.position, bulletPos.rotation);
            // Sound plays only if this object has an AudioSource.
            if (m_audioSource)
            {
                m_audioSource.PlayOneShot(m_shootSound);
            }
        }

    }
}
