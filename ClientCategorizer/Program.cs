/*
 * Runs the WinForms application with FormTopLevel as its main form and sorts UI-thread exceptions
 * into three outcomes. Remoting and socket failures become a lost-connection notice on pMainFrm,
 * server exceptions go to pMainFrm's server-error handler, and anything else shows a generic
 * message. pMainFrm must already be set when these exceptions arrive.
 */
using ClientCategorizer.Commands;
using Common;
using ServerInterface;
using System;
using System.Net.Sockets;
using System.Runtime.Remoting;
using System.Threading;
using System.Windows.Forms;

namespace ClientCategorizer
{
    static class Program
    {
        /// <summary>
        /// The user-project view (FormTopLevel sets it): a lost connection reaches it.
        /// </summary>
        public static FormUser pMainFrm
        {
            get;
            internal set;
        }

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // CatchException sends UI-thread exceptions to ThreadException instead of ending the
            // process, and it has to be set before any form is created.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            Application.ThreadException += Application_ThreadException;
            try
            {
                Application.Run(new FormTopLevel());
            }
            catch (Exception e)
            {
                String userMessages = e.ToString();

                Common.gl.MessageShow(userMessages);
            }
        }
        internal static void Application_ThreadException(Object sender, ThreadExceptionEventArgs e)
        {


            // Exact type equality is used, so subclasses of these exceptions get the generic
            // message instead.
            if (e.Exception.GetType() == typeof(RemotingException) ||
                e.Exception.GetType() == typeof(System.Net.Sockets.SocketException)) //Server crashed
            {
                pMainFrm.OnConnectionLost();
                return;
            }

            if (e.Exception.GetType() == typeof(ServerInterface.ExceptionServer))
            {
                pMainFrm.OnServerException(e.Exception as ExceptionServer);
                return;
            }


            gl.MessageShow("Operation can't be completed.");
        }

    }
}
