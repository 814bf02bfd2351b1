/*
 * On any 2D trigger entry, deactivates up to three assigned objects, skipping unassigned ones, and
 * then destroys its own game object.
 */
using UnityEngine;

public class LevelZeroTurotial : MonoBehaviour
{
    [SerializeField]
    private GameObject _hiddenGameObject1;
    [SerializeField]
    private GameObject _hiddenGameObject2;
    [SerializeField]
    private GameObject _hiddenGameObject3;


    private void OnTriggerEnter2D()
    {
        if (_hiddenGameObject1)
            _hiddenGameObject1.SetActive(false);

        if (_hiddenGameObject2)
            _hiddenGameObject2.SetActive(false);

        if (_hiddenGameObject3)
            _hiddenGameObject3.SetActive(false);

        Destroy(gameObject);
    }
}
