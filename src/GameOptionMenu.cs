/*
 * Options-menu buttons. Resume switches GameUIManager to None, the title button loads build index
 * 0, and quit exits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameOptionMenu : MonoBehaviour
{

    public void OnClickedResume()
    {
        GameUIManager.Instance.SetUIState(GameUIManager.GameUIState.None);
    }

    public void OnClickedBackToTitle()
    {
        SceneManager.LoadScene(0);
    }

    public void OnClickedQuit()
    {
        Application.Quit();
    }
}
