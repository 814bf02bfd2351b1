/*
 * On start, recolours every sprite in loaded scenes: a sprite whose red channel is zero gets RGB
 * 255, and any other sprite gets RGB 0. Each sprite keeps its own alpha.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BlackWhiteTurnScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        TurnWhiteIntoBlack();
    }

    private static void TurnWhiteIntoBlack()
    {
        GameObject[] array = Resources.FindObjectsOfTypeAll(typeof(GameObject)) as GameObject[];
        foreach (GameObject go in array)
        {
            // FindObjectsOfTypeAll also returns assets and prefabs that belong to no scene, so
            // only objects whose scene is loaded are changed.
            if (go.scene.isLoaded)
            {
                if (go.GetComponent<SpriteRenderer>())
                {
                    SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
                    if (sr.color.r == 0)
                        sr.color = new Vector4(255, 255, 255, sr.color.a);
                    else
                        sr.color = new Vector4(0, 0, 0, sr.color.a);
                }
            }
        }

    }
}
