/*
 * Level-select buttons: a level button loads the build index it passes, and back returns UIManager
 * to the main-menu panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SelectLevelLogic : MonoBehaviour
{
    public void ChooseLevel(int sceneNum)
    {
        SceneManager.LoadScene(sceneNum);
    }

    public void OnClickedBack()
    {
        UIManager.instance.SetUIState(UIState.MainMenu);
    }
}
