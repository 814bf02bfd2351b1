/*
 * Pairs a UI state with the GameObject used for it, serializable for Inspector editing.
 */
using UnityEngine;

public enum UIState { MainMenu, OptionsMenu, LevelChooseMenu, AudioMenu }

[System.Serializable]
public struct UIStateStruct
{
    public UIState m_uiState;
    public GameObject m_uiObject;
}
