/*
 * HUD buttons: restart reloads the active scene by build index, and options asks GameUIManager to
 * show the options menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class HUDLogic : MonoBehaviour
{
    public void OnClickedRestart()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }


    public void OnClickedOptionsMenu()
    {
        GameUIManager.Instance.SetUIState( GameUIManager.GameUIState.OptionsMenu);
    }
}
