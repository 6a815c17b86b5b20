/*
 * Game is the component the host puts on the root object. Awake sets the static Instance,
 * GameDataManager and TurnBased that the other classes reach, then finds each panel as a child
 * named after its class, initialises and hides them all, and shows MainUI. BeginGame or a loaded
 * save calls EnterGame, which sets IsEnterGame so that Update turns frame time into days with
 * TurnBased.CountDays; each day runs GameDataManager.DailySettlement. SetGameState chooses which
 * content view is visible, and BackMainUI stops the clock and hides every panel.
 */
using System.Collections.Generic;
using UnityEngine;
using GameUI;

/// <summary>
/// The start, on the root "Game": makes the game's data and clock, finds and initialises every
/// panel, enters and leaves a game, and counts the days while one runs.
/// </summary>
public class Game : MonoBehaviour
{
    /// <summary>
    /// These are static so panels and data classes reach the game without holding references; they
    /// are null until Awake runs.
    /// </summary>
    public static Game Instance { get; private set; }
    public static GameDataManager GameDataManager { get; private set; }
    public static TurnBased TurnBased { get; private set; }

    /// <summary>
    /// Set per build.
    /// </summary>
    public MyPlatformType PlatformType = MyPlatformType.Platform_Android;
    public bool IsEnterGame { get; private set; }

    public MainUI MainUI { get; private set; }
    public FuncUI FuncUI { get; private set; }
    public DepartmentUI DepartmentUI { get; private set; }
    public MonthSettleUI MonthSettleUI { get; private set; }
    public LogTextUI LogTextUI { get; private set; }
    public InputUI InputUI { get; private set; }
    public PopBox PopBox { get; private set; }
    public SaveFileUI SaveFileUI { get; private set; }
    public ZhaoPingUI ZhaoPingUI { get; private set; }
    public TipsUI TipsUI { get; private set; }
    public PeopleListUI PeopleListUI { get; private set; }
    public ReportUI ReportUI { get; private set; }
    public OtherUI OtherUI { get; private set; }
    public RoomUI RoomUI { get; private set; }
    public ChengJiuUI ChengJiuUI { get; private set; }
    public SettUI SettUI { get; private set; }

    /// <summary>
    /// Every panel found by Panel&lt;T&gt;, in Awake's order; Awake and BackMainUI loop over it.
    /// </summary>
    private List<IUIManager> panels = new List<IUIManager>();
    /// <summary>
    /// Seconds gathered while paused; it goes back to 0 each time it reaches 0.5.
    /// </summary>
    private float pauseTime = 0;

    void Awake()
    {
        // The statics are set before any panel is found or initialised, so they exist when the
        // panels' Init methods run.
        Instance = this;
        GameDataManager = new GameDataManager();
        TurnBased = new TurnBased();

        MainUI = Panel<MainUI>();
        FuncUI = Panel<FuncUI>();
        DepartmentUI = Panel<DepartmentUI>();
        MonthSettleUI = Panel<MonthSettleUI>();
        LogTextUI = Panel<LogTextUI>();
        InputUI = Panel<InputUI>();
        PopBox = Panel<PopBox>();
        SaveFileUI = Panel<SaveFileUI>();
        ZhaoPingUI = Panel<ZhaoPingUI>();
        TipsUI = Panel<TipsUI>();
        PeopleListUI = Panel<PeopleListUI>();
        ReportUI = Panel<ReportUI>();
        OtherUI = Panel<OtherUI>();
        RoomUI = Panel<RoomUI>();
        ChengJiuUI = Panel<ChengJiuUI>();
        SettUI = Panel<SettUI>();

        // Each panel is hidden after its Init, whatever that Init does, and then only MainUI is
        // shown.
        foreach (IUIManager ui in panels)
        {
            ui.Init();
            ui.Hide();
        }
        MainUI.Show();
    }

    private T Panel<T>() where T : Component
    {
        // For example, Panel<RoomUI>() looks for a child named "RoomUI". A missing child makes
        // GetComponent throw, and a component that is not an IUIManager fails the cast.
        T ui = transform.Find(typeof(T).Name).GetComponent<T>();
        panels.Add((IUIManager)ui);
        return ui;
    }

    /// <summary>
    /// While a game runs, each whole day settles and shows; while paused, the date is shown about
    /// twice a second so the pause text cycles.
    /// </summary>
    void Update()
    {
        if (IsEnterGame == false)
        {
            return;
        }
        if (TurnBased.IsPause == false)
        {
            // One long frame can count several days at once.
            int days = TurnBased.CountDays(Time.deltaTime);
            // Pause and IsEnterGame are checked again before each day, because a day can pause the
            // clock, as MonthEnd does. For example, if 3 days are counted and the first is a
            // month's first day, only that one day runs.
            for (int i = 0; i < days && IsEnterGame && TurnBased.IsPause == false; ++i)
            {
                GameDataManager.DailySettlement();
                FuncUI.UpdateTime();
            }
        }
        else
        {
            // No days pass while paused; the time text is refreshed about every 0.5 s of frame
            // time.
            pauseTime += Time.deltaTime;
            if (0.5f <= pauseTime)
            {
                pauseTime = 0;
                FuncUI.UpdateTime();
            }
        }
    }

    public void BeginGame(string name)
    {
        // The data is reset first, and the new game then runs unpaused.
        GameDataManager.NewGame(name);
        EnterGame(false);
    }

    /// <summary>
    /// Enters the game held by GameDataManager: a new one running, a loaded one paused.
    /// </summary>
    public void EnterGame(bool isPause)
    {
        IsEnterGame = true;
        MainUI.Hide();
        FuncUI.Show();
        SetGameState(GameState.GameState_funcUI);
        // The pause state is set before UpdateInitPauseState resets TurnBased's day count and
        // redraws the time.
        TurnBased.IsPause = isPause;
        UpdateInitPauseState();
    }

    /// <summary>
    /// Leaves the game for the main menu.
    /// </summary>
    public void BackMainUI()
    {
        IsEnterGame = false;
        // Pausing as well as leaving ensures no day is counted; the next EnterGame sets the pause
        // state again.
        TurnBased.IsPause = true;
        foreach (IUIManager ui in panels)
        {
            ui.Hide();
        }
        MainUI.Show();
    }

    public void ResumePause()
    {
        // Resuming also resets TurnBased's day count and refreshes the time text through
        // UpdateInitPauseState.
        TurnBased.IsPause = false;
        UpdateInitPauseState();
    }

    public void UpdateInitPauseState()
    {
        TurnBased.ResetDay();
        FuncUI.UpdateTime();
    }

    public void SetGameState(GameState state)
    {
        // FuncUI's own list is visible only in the funcUI state, and its charts are redrawn each
        // time that state is chosen.
        FuncUI.transform.Find("Scroll View").gameObject.SetActive(state == GameState.GameState_funcUI);
        if (state == GameState.GameState_funcUI)
        {
            FuncUI.UpdateLineChatList();
        }
        // At most one of the four panels stays shown. For example, GameState_roomUI shows RoomUI
        // and hides DepartmentUI, ChengJiuUI, SettUI and FuncUI's "Scroll View".
        ShowIf(RoomUI, state == GameState.GameState_roomUI);
        ShowIf(DepartmentUI, state == GameState.GameState_departmentUI);
        ShowIf(ChengJiuUI, state == GameState.GameState_chengJiuUI);
        ShowIf(SettUI, state == GameState.GameState_settUI);
    }

    private void ShowIf(IUIManager ui, bool isShow)
    {
        if (isShow)
        {
            ui.Show();
        }
        else
        {
            ui.Hide();
        }
    }
}
