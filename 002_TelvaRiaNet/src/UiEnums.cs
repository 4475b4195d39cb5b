/// <summary>
/// Plain UI enumerations for renderer choice, busy state and status-bar pane position.
/// </summary>
public enum DISPLAY_RENDERER
{
    WINFORMS = 0,
    DIRECT_2D = 1,
}

public enum PROGRAM_STATE
{
    BUSY = 0,
    NOT_BUSY = 1,
}

public enum STATUS_BAR_PANEL_PANE
{
    LEFT = 0,
    CENTER = 1,
    RIGHT = 2,
}
