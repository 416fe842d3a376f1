/*
 * Adapts a tool strip item to IUIElement, so that setting the state enables or disables that item.
 */
using System.Windows.Forms;

namespace ClientCategorizer.Commands
{
    class UIToolStrip : IUIElement
    {
        ToolStripItem _button;

        internal UIToolStrip(ToolStripItem button)
        {
            _button = button;
        }

        public void SetState(bool value)
        {
            _button.Enabled = value;
        }
    }
}
