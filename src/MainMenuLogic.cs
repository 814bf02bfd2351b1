/*
 * Main-menu buttons. Start fires the background Animator's Start trigger and loads build index 1
 * after a 1.6-second coroutine wait. Options and level select switch panels through
 * UIManager.instance, and quit exits the application.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuLogic : MonoBehaviour
{
    public GameObject background;

    private Animator anim;

    public void OnClickedStartButton()
    {
        anim = background.GetComponent<Animator>();
        anim.SetTrigger("Start");

        StartCoroutine(LoadScene(1.6f));
    }

    public void OnClickedOptionsButton()
    {
        UIManager.instance.SetUIState(UIState.OptionsMenu);
    }

    public void OnClickedQuitButton()
    {
        Application.Quit();
    }
    public void OnClickedChooseLevel()
    {
        UIManager.instance.SetUIState(UIState.LevelChooseMenu);
    }

    IEnumerator LoadScene(float time)
    {
        yield return new WaitForSeconds(time);

        SceneManager.LoadScene(1);

    }
}
