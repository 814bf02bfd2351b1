using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static GameUIManager;

public class MenuTests
{
    internal static GameObject canvas, hud, optionsMenu, winMenu;
    static GameObject[] panels;

    static void Empty() { }

    static void Title()
    {
        var background = Host.Make("Background");
        background.AddComponent<Animator>();
        canvas = Host.Make("Canvas");
        canvas.AddComponent<MainMenuLogic>().background = background;
        canvas.AddComponent<SelectLevelLogic>();
        panels = new GameObject[4];
        var states = new List<UIStateStruct>();
        for (int i = 0; i < panels.Length; i++)
        {
            panels[i] = Host.Make(((UIState)i).ToString(), active: i == 0);
            states.Add(new UIStateStruct { m_uiState = (UIState)i, m_uiObject = panels[i] });
        }
        Host.Set(canvas.AddComponent<UIManager>(), "m_uiStates", states);
    }

    internal static void Level()
    {
        hud = Host.Make("HUD");
        hud.AddComponent<HUDLogic>();
        optionsMenu = Host.Make("OptionsMenu", active: false);
        optionsMenu.AddComponent<GameOptionMenu>();
        winMenu = Host.Make("WinMenu", active: false);
        winMenu.AddComponent<AudioSource>();
        winMenu.AddComponent<WinUILogic>();
        Host.Set(Host.Make("UI").AddComponent<GameUIManager>(), "m_uiStates", new List<GameUIStateStruct>
        {
            new GameUIStateStruct { m_uiState = GameUIState.None, m_uiObject = hud },
            new GameUIStateStruct { m_uiState = GameUIState.OptionsMenu, m_uiObject = optionsMenu },
            new GameUIStateStruct { m_uiState = GameUIState.WinMenu, m_uiObject = winMenu },
        });
    }

    static int Scene() => SceneManager.GetActiveScene().buildIndex;

    [Fact]
    public void StartButtonAnimatesTheBackgroundThenLoadsLevelOne()
    {
        Host.Load(0, Title, Empty);
        canvas.SendMessage("OnClickedStartButton");
        Assert.Contains("animator: Start", Host.Log.ToString());
        Host.Run(1.5f);
        Assert.Equal(0, Scene());
        Host.Run(0.2f);
        Assert.Equal(1, Scene());
    }

    [Fact]
    public void TitleButtonsSwitchPanelsChooseLevelsAndQuit()
    {
        Host.Load(0, Title, Empty, Empty, Empty);
        canvas.SendMessage("OnClickedOptionsButton");
        Assert.Equal(new[] { false, true, false, false }, System.Array.ConvertAll(panels, p => p.activeSelf));
        canvas.SendMessage("OnClickedChooseLevel");
        Assert.Equal(new[] { false, false, true, false }, System.Array.ConvertAll(panels, p => p.activeSelf));
        canvas.SendMessage("OnClickedBack");
        Assert.Equal(new[] { true, false, false, false }, System.Array.ConvertAll(panels, p => p.activeSelf));
        canvas.SendMessage("OnClickedQuitButton");
        Assert.Contains("quit", Host.Log.ToString());
        Assert.True(Application.quitRequested);
        canvas.SendMessage("ChooseLevel", 3);
        PlayerLoop.RunFrame();
        Assert.Equal(3, Scene());
    }

    [Fact]
    public void LevelMenusRestartShowOptionsResumeQuitAndGoBackToTitle()
    {
        Host.Load(1, Title, Level);
        var first = Instance;
        hud.SendMessage("OnClickedRestart");
        PlayerLoop.RunFrame();
        Assert.Equal(1, Scene());
        Assert.False(first);
        Assert.True(Instance);
        Assert.NotSame(first, Instance);

        hud.SendMessage("OnClickedOptionsMenu");
        Assert.True(optionsMenu.activeSelf);
        Assert.False(hud.activeSelf);
        optionsMenu.SendMessage("OnClickedResume");
        Assert.True(hud.activeSelf);
        Assert.False(optionsMenu.activeSelf);

        hud.SendMessage("OnClickedOptionsMenu");
        optionsMenu.SendMessage("OnClickedQuit");
        Assert.Contains("quit", Host.Log.ToString());
        optionsMenu.SendMessage("OnClickedBackToTitle");
        PlayerLoop.RunFrame();
        Assert.Equal(0, Scene());
    }

    [Fact]
    public void WinMenuLoadsTheNextSceneAfterTwoSecondsAndTheTitleAfterTheLast()
    {
        Host.Load(1, Empty, Level, Level);
        Instance.SetUIState(GameUIState.WinMenu);
        Host.Run(1.9f);
        Assert.Contains("sound: Win", Host.Log.ToString());
        Assert.Equal(1, Scene());
        Host.Run(0.2f);
        Assert.Equal(2, Scene());

        Instance.SetUIState(GameUIState.WinMenu);
        Host.Run(2.1f);
        Assert.Equal(0, Scene());
    }
}
