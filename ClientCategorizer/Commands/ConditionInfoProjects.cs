/*
 * Relays the project-count change event of an IInfoProjects as its own Changed event, passing the
 * original sender and arguments through.
 */
using System;
using System.Windows.Forms;
using ClientCategorizer;

namespace ClientCategorizer.Commands
{
	internal class ConditionInfoProjects : ICondition
	{
		internal ConditionInfoProjects(IInfoProjects infoProjects)
		{
			infoProjects.CountProjectsChanged += this.OnCountProjectsChanged;
		}

		public event EventHandler Changed;

		protected virtual void OnCountProjectsChanged(object sender, EventArgs e)
		{
			// With no subscribers the notification is dropped.
			if (Changed != null)
				Changed(sender, e);
		}
	}
}
