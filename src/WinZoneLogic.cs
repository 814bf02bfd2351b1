/*
 * A 2D trigger that switches the game UI to the win menu whenever an object tagged Player enters
 * it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class WinZoneLogic : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision != null)
        {
            if (collision.tag == "Player")
            {
                GameUIManager.Instance.SetUIState(GameUIManager.GameUIState.WinMenu);
            }
        }
    }
}
