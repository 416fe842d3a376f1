namespace ClientCategorizer.Commands
{
  using System;

  using ClientCategorizer.Commands;

  /// <summary>
  /// Connects a command (ICommand) to a user interface (IUIElement) visual element.
  /// </summary>
  internal class CommandToUIElementConnector
  {
    /// <summary>
    /// Connected ICommand
    /// </summary>
    protected ICommand _command;

    /// <summary>
    /// Connected IUIElement
    /// </summary>
    protected IUIElement _elementUI;

    /// <summary>
    /// Creates a new association. The state of the attached IUIElement will be automatically
    /// updated according the state of the attached ICommand.
    /// </summary>
    /// <param name="command">Command which should influence the state of the attached IUIElement</param>
    /// <param name="elementUI">IUIElement which should follow the state of the attached ICommand</param>
    internal CommandToUIElementConnector(ICommand command, IUIElement elementUI)
    {
      _command = command;
      _elementUI = elementUI;

      // The element's state is set only when this event fires. Until the command first raises
      // ConditionChanged, the element keeps whatever state it had.
      _command.ConditionChanged += new EventHandler(OnConditionChanged);
    }

    /// <summary>
    /// Invoked when the ICommand change it state.
    /// </summary>
    private void OnConditionChanged(object sender, EventArgs e)
    {
      // Each time the condition changes, the command is asked again whether it can be executed.
      _elementUI.SetState(_command.IsCanBeExecuted());
    }
  }
}
