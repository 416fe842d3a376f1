/*
 * Enables the add-category command only while the UI mode is Initial or Working; the constructor
 * keeps the mode source and also registers a mode condition with the base command.
 */
using System.Windows.Forms;
using System.ServiceProcess;

using ServerInterface;
using Common;
using ClientCategorizer.LoggerNs;

using ClientCategorizer.Core;

namespace ClientCategorizer.Commands
{
	internal class CommandCategoryAdd: CommandBase
	{
		IUIMode m_modeProvider = null;

		//--------------------------------------------------------
		internal CommandCategoryAdd(IUIMode modeProvider)
		{
			m_modeProvider = modeProvider;
			
			ConditionAdd(new ConditionModeUI(modeProvider));
		}
		//--------------------------------------------------------
		public override bool IsCanBeExecuted()
		{
			// The mode is read on each call, not cached, so the answer follows mode changes.
			UI_MODE modeUI = m_modeProvider.GetModeUI();
		
			if((modeUI == UI_MODE.Initial || 
				modeUI == UI_MODE.Working))
			{
				return true;
			}
			else
			{
				return false;
			}
		}
	}
}
