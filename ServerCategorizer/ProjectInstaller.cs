using System.ServiceProcess;
using System.Net.Sockets;
using System.Net;
using System.Configuration.Install;
namespace ServerCategorizer {
	[System.ComponentModel.RunInstaller(true)]
	public class ProjectInstaller : System.Configuration.Install.Installer {
		// устанавливается служба
		private ServiceProcessInstaller process;
		private ServiceInstaller service;
		private string nameService = "RenlatecCategorizer";
		// открывает дополнительные порты
		public ProjectInstaller() {
			process = new ServiceProcessInstaller();
			process.Account = ServiceAccount.LocalSystem;
			service = new ServiceInstaller();
			service.ServiceName = nameService;
			service.StartType = ServiceStartMode.Automatic;
			Installers.Add(process);
			Installers.Add(service);
			#region Добавление tcp-порта для службы несколько раза
			// Port 0 asks the operating system for a free port; the listener exists only to learn
			// that number.
			TcpListener tcpListener = new TcpListener(IPAddress.Any, 0);
			tcpListener.Start();
			int port = ((IPEndPoint)tcpListener.LocalEndpoint).Port;
			// добавить новый порт для службы ServerCategorizer
			gl.portTCP = port;
			// добавить новый порт для программы CategorizerClient
			gl.portTCP_Client = port;
			// добавить новый порт для AddinInOut
			gl.portTCP_Addin = port;
			// стоп
			tcpListener.Stop();
			#endregion
		}
		#region последнее перед запуском службы выполнение
		// выполняется последним, после процедуры Install, UnInstall и Commit
		protected override void OnCommitted(System.Collections.IDictionary savedState) {
			base.OnCommitted(savedState);
			// запускается служба и закрывается
			ServiceController con = new ServiceController(nameService);
			// This runs only after the whole install is committed, so the service is registered
			// before it starts. Start returns without waiting for the service to reach Running.
			try {
				con.Start();
			} finally {
				con.Close();
			}
		}
		#endregion
	}
}
