using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using System.Text;
using System.Threading;
using ServerInterface;

namespace Server.Tests
{
    /// <summary>
    /// Starts ServerCategorizer.exe as the program is started here (mono-service) from a temp copy
    /// of the test output folder (it holds the server's output and the assemblies of the callback
    /// handlers the server must load), with its own config: a free port on 127.0.0.1 and a temp
    /// pathDatabase. Dispose kills the process. Usable as an xunit class fixture.
    /// </summary>
    public sealed class ServerProcess : IDisposable
    {
        public int Port { get; private set; }
        public string Folder { get; private set; }
        public string PathDatabase { get; private set; }
        private string LockFile { get { return Path.Combine(Folder, "server.lock"); } }
        public string Url2 { get { return "tcp://127.0.0.1:" + Port + "/ServiceCategorizer2"; } }

        private Process process;
        private readonly StringBuilder output = new StringBuilder();
        private static TcpChannel channel;

        public ServerProcess()
        {
            Folder = Path.Combine(Path.GetTempPath(), "ServerCategorizer-" + Guid.NewGuid().ToString("N"));
            CopyFolder(AppDomain.CurrentDomain.BaseDirectory, Folder);
            PathDatabase = Path.Combine(Folder, "Database");
            Directory.CreateDirectory(PathDatabase);

            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            File.WriteAllText(Path.Combine(Folder, "ServerCategorizer.exe.config"),
                "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<configuration><appSettings>" +
                "<add key=\"portTCP\" value=\"" + Port + "\" />" +
                "<add key=\"pathDatabase\" value=\"" + PathDatabase + "\" />" +
                "<add key=\"pathLDB\" value=\"" + Path.Combine(Folder, "LDB") + "\" />" +
                "<add key=\"pathLPlugins\" value=\"" + Path.Combine(Folder, "LPlugins") + "\" />" +
                "</appSettings></configuration>\n");

            // A watching subshell kills the server once this test process is gone, even if Dispose never
            // ran or the outer shell was killed.
            string script = "mono-service --no-daemon -l:" + LockFile + " -d:" + Folder + " ServerCategorizer.exe & s=$!; " +
                "(while kill -0 " + Process.GetCurrentProcess().Id + " 2>/dev/null && kill -0 $s 2>/dev/null; do sleep 1; done; " +
                "kill -9 $s 2>/dev/null) & wait $s";
            ProcessStartInfo info = new ProcessStartInfo("/bin/sh", "-c \"" + script + "\"");
            info.WorkingDirectory = Folder;
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            process = Process.Start(info);
            process.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
            process.ErrorDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            AppDomain.CurrentDomain.ProcessExit += (s, e) => Kill();

            WaitListening();
        }

        /// <summary>
        /// Waits until the server accepts TCP connections on Port.
        /// </summary>
        private void WaitListening()
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.Elapsed < TimeSpan.FromSeconds(60))
            {
                if (process.HasExited) break;
                try
                {
                    using (TcpClient client = new TcpClient())
                    {
                        client.Connect(IPAddress.Loopback, Port);
                        return;
                    }
                }
                catch (SocketException)
                {
                    Thread.Sleep(200);
                }
            }
            string text;
            lock (output) text = output.ToString();
            Dispose();
            throw new InvalidOperationException("ServerCategorizer did not start: " + text);
        }

        /// <summary>
        /// The client channel (callback port 0 on 127.0.0.1, TypeFilterLevel.Full), once per AppDomain.
        /// </summary>
        public static void RegisterClientChannel()
        {
            lock (typeof(ServerProcess))
            {
                if (channel != null) return;
                BinaryServerFormatterSinkProvider serverSink = new BinaryServerFormatterSinkProvider();
                serverSink.TypeFilterLevel = TypeFilterLevel.Full;
                IDictionary properties = new Hashtable();
                properties["name"] = "ServerTestsCallback";
                properties["port"] = 0;
                properties["bindTo"] = "127.0.0.1";
                channel = new TcpChannel(properties, new BinaryClientFormatterSinkProvider(), serverSink);
                ChannelServices.RegisterChannel(channel, false);
            }
        }

        /// <summary>
        /// A new server object from the well-known ServiceCategorizer2, as the client gets one.
        /// </summary>
        public ICategorizerInterface2 GetCategorizer(TYPE_CLIENT type = TYPE_CLIENT.STAND_ALONE)
        {
            RegisterClientChannel();
            CategorizerFactory2 factory = (CategorizerFactory2)Activator.GetObject(typeof(CategorizerFactory2), Url2);
            return factory.GetCategorizerObj(type);
        }

        /// <summary>
        /// Kills the server (its pid is in the lock file mono-service writes); the shells then end.
        /// </summary>
        private void Kill()
        {
            try
            {
                int pid;
                if (File.Exists(LockFile) && int.TryParse(File.ReadAllText(LockFile).Trim(), out pid))
                {
                    Process server = Process.GetProcessById(pid);
                    server.Kill();
                    server.WaitForExit(10000);
                }
            }
            catch (Exception) { }
        }

        public void Dispose()
        {
            Kill();
            try { Directory.Delete(Folder, true); } catch (Exception) { }
        }

        private static void CopyFolder(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            foreach (string dir in Directory.GetDirectories(from))
                CopyFolder(dir, Path.Combine(to, Path.GetFileName(dir)));
        }
    }
}
