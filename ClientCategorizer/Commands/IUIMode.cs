using System;

namespace ClientCategorizer.Commands
{
    /// <summary>
    /// States of a view; commands enable their UI elements from it.
    /// </summary>
    public enum UI_MODE
    {
        Uninitializaed,
        None,
        Initial,
        Working,
        WorkingSelectedProjects,
        Categorizing,
        ModelDocAdd,
        ResultCopy,
        ConnectionLost,
        Exit,
        Cust
    }

    /// <summary>
    /// A view that reports its UI mode.
    /// </summary>
    public interface IUIMode
    {
        event EventHandler ModeUIChanged;
        UI_MODE GetModeUI();
    }
}
