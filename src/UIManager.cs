using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows one title screen panel per state. instance is the first one to Awake.
/// </summary>
public class UIManager : MonoBehaviour
{
    [SerializeField]
    private List<UIStateStruct> m_uiStates = new List<UIStateStruct>();

    private Dictionary<UIState, GameObject> m_uiStateMap = new Dictionary<UIState, GameObject>();

    private UIState m_currentUIState;

    public static UIManager instance;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
        foreach (UIStateStruct struc in m_uiStates)
        {
            m_uiStateMap.Add(struc.m_uiState, struc.m_uiObject);
        }
    }

    /// <summary>
    /// The current state starts as MainMenu, so MainMenu must be listed.
    /// </summary>
    public void SetUIState(UIState newState)
    {
        m_uiStateMap[m_currentUIState].SetActive(false);
        m_uiStateMap[newState].SetActive(true);

        m_currentUIState = newState;
    }
}
