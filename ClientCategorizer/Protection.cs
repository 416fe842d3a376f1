using System;
using System.Windows.Forms;
using System.Diagnostics;
using ServerInterface;
using ClientCategorizer.Properties;
using Common;

namespace ClientCategorizer
{
	class Protection
	{
		private static readonly int daysWithReminder = 5;

		internal static bool isRegistered { get; set; }

		static Protection()
		{
			isRegistered = false;
		}

		internal static void CallBuyNow()
		{
			string link = gl.server.GetBuyNowUrl();
			// Falls back to a fixed page when the server gives no URL.
			if (link == null)
			{
				link = "http://www.categorizer.example/";
			}
			string appPath = gl.GetPathDefaultBrowser();
			Process.Start(appPath, link);
		}

		/// <summary>
		/// Order matters: expiry and the copy limit stop even a registered copy, while registration
		/// skips every trial message. Only those two checks can return false.
		/// </summary>
		internal static bool IsAppMayRun(ProtectionInfo info)
		{
			// Getting level of protection
			if (!info.isProtected)
			{
				// No any protection on the machine
				return true;
			}
			if (info.isExpired)
			{
				// The license bound to the machine was expired.
				return MessageGuald(Resources.msgGuardExpire, "Key Expired");
			}
			if (info.isAnotherCopy && info.copiesRunning > info.copiesAllowed)
			{
				// There are another running applications protected by this key
				string title = String.Format(Resources.msgCopyLimit, info.copiesAllowed, info.copiesRunning);
				return MessageGuald(title, "Licensing warning");
			}
			if (info.isRegistered)
			{
				// Ignore remaining days if application is registered.
				return true;
			}
			if (!info.isReminderDaysLeft)
			{
				// The remaining days of trial period mustn`t be considered.
				return true;
			}
			// With daysLeft 3 the countdown warning appears; 5 or more gets the plain reminder.
			// Either way the dialog result is ignored and the run continues.
			if (info.daysLeft < daysWithReminder)
			{
				string warning = String.Format(Resources.msgGuardWarning, info.daysLeft);
				MessageGuald(warning, "Warning");
				return true;
			}
			// the application has remaining days of trial.
			MessageGuald(Resources.msgGuardReminder, "Reminder");
			return true;
		}

		internal static bool IsProtected(out string name)
		{
			bool protect = gl.server.IsProtected(out name);
			return protect;
		}

		internal static bool InstallKey(string name, string key)
		{
			if (gl.server.InstallKey(name, key))
			{
				// Set only on success; a failed install leaves the earlier value.
				isRegistered = true;
				return true;
			}
			else
			{
				return false;
			}
		}

		internal static bool ShowEnterKeyDialog()
		{
			using (DlgGuardEnterKey dlg = new DlgGuardEnterKey())
			{
				if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}

		/// <summary>
		/// OK means stop, so it returns false; any other close opens key entry and returns true
		/// only if that dialog ends with OK.
		/// </summary>
		internal static bool MessageGuald(String message, String caption)
		{
			using (DlgGuard dlg = new DlgGuard(message, caption))
			{
				if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					return false;
				}

				return Protection.ShowEnterKeyDialog();
			}
		}
	}
}
