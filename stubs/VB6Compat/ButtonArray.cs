// Stand-in for Microsoft.VisualBasic.Compatibility.VB6.ButtonArray (VB6 compatibility library,
// not to be had here). Only what the wizard's designer code uses: the container constructor and
// ISupportInitialize.
using System.ComponentModel;

namespace Microsoft.VisualBasic.Compatibility.VB6
{
    public class ButtonArray : Component, ISupportInitialize
    {
        public ButtonArray(IContainer container)
        {
            container.Add(this);
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
