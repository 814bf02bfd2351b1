/*
 * When enabled, plays a win sound and after a two-second delay loads the next scene in build
 * order, wrapping to the first scene after the last.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class WinUILogic : MonoBehaviour
{
    private float m_time = 2f;

    private AudioSource m_audioSource;
    private AudioClip m_winSound;

    private void OnEnable()
    {
        m_audioSource = GetComponent<AudioSource>();
        m_winSound = Resources.Load<AudioClip>("Win");

        // The delay coroutine is started here rather than in Start, so each time the object is
        // enabled a new countdown begins.
        StartCoroutine(GoToNextScene(m_time));
    }

    private void Start()
    {
        if (m_audioSource)
        {
            m_audioSource.PlayOneShot(m_winSound);
        }
    }

    private IEnumerator GoToNextScene(float time)
    {
        yield return new WaitForSeconds(time);

        if (gameObject) {
            int scene = SceneManager.GetActiveScene().buildIndex;

            // With three scenes in build settings, index 0 or 1 loads the next index, while index
            // 2 wraps back to scene 0.
            if (scene < SceneManager.sceneCountInBuildSettings - 1)
            {
                SceneManager.LoadScene(++scene);
            }
            else if (scene == SceneManager.sceneCountInBuildSettings - 1)
            {
                SceneManager.LoadScene(0);
            }
        }
    }
}
