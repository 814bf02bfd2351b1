/*
 * Shows one UI panel at a time. Awake registers a single instance and copies the inspector's
 * state–object pairs into a dictionary. SetUIState then hides the current panel's object before
 * showing the new one.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameUIManager : MonoBehaviour 
{
    [System.Serializable]
    public struct GameUIStateStruct
    {
        public GameUIState m_uiState;
        public GameObject m_uiObject;
    }

    [SerializeField]
    private List<GameUIStateStruct> m_uiStates = new List<GameUIStateStruct>();

    private Dictionary<GameUIState, GameObject> m_uiStateMap = new Dictionary<GameUIState, GameObject>();

    private GameUIState m_currentUIState;

    public static GameUIManager Instance;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
        foreach (GameUIStateStruct struc in m_uiStates)
        {
            // Dictionary.Add throws on a repeated key, so each state may appear only once in the
            // list.
            m_uiStateMap.Add(struc.m_uiState, struc.m_uiObject);
        }
    }

    public void SetUIState(GameUIState newState)
    {
        // The current state starts as None, the enum default, so None needs an entry; a state
        // missing from the map throws KeyNotFoundException.
        m_uiStateMap[m_currentUIState].SetActive(false);
        m_uiStateMap[newState].SetActive(true);

        m_currentUIState = newState;
    }

    public enum GameUIState
    {
        None,
        OptionsMenu,
        WinMenu,
    }
}
