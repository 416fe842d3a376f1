using System;

namespace ClientCategorizer.Commands
{
    /// <summary>
    /// A user action that can run or not; ConditionChanged tells when to ask again.
    /// </summary>
    internal interface ICommand
    {
        event EventHandler ConditionChanged;
        bool IsCanBeExecuted();
    }

    /// <summary>
    /// Something a command depends on; Changed is raised when it changes.
    /// </summary>
    internal interface ICondition
    {
        event EventHandler Changed;
    }

    /// <summary>
    /// A visual element a command enables or disables.
    /// </summary>
    internal interface IUIElement
    {
        void SetState(bool value);
    }

    /// <summary>
    /// The category tree as commands see it.
    /// </summary>
    internal interface ITreeCategory
    {
        event EventHandler SelectionChanged;
        event EventHandler CountChanged;
        bool IsCategoryPresent();
        bool IsModelDocPresent();
        bool IsSelectedNode();
        bool IsSelectedCategory();
        bool IsSelectedModelDoc();
    }

    /// <summary>
    /// The results list as commands see it.
    /// </summary>
    public interface IResults
    {
        event EventHandler CountChanged;
    }
}
