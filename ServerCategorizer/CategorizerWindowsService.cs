/*
 * Hosts the remoting server as a Windows service. Main hands the service to the service control
 * manager. OnStart opens a TCP channel, registers it, publishes two factory types as singletons
 * under two URIs, and starts a repeating garbage-collection timer. OnStop unregisters the channel.
 * The channel is static, so OnStop releases the same channel that OnStart created.
 */
using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting.Channels;
using System.Runtime.Serialization.Formatters;
using System.Threading;
using System.Collections;

using System.ServiceProcess;
using System.Configuration.Install;
using System.Runtime.CompilerServices;
using ServerInterface;

namespace ServerCategorizer
{
    /// <summary>
    /// Теоретически может существовать несколько экземпляров Objects 
    /// одного класса, но для этого тип должен быть зарегистрирован как 
    /// WellKnownObjectMode.SingleCall или WellKnownObjectMode.Singleton
    /// SingleCall объекты (экземпляры класса), исполняющиеся в отдельном потоке
    /// Singleton объекты (экземпляр), существует во время жизни домена приложения
    /// </summary>
    internal class CategorizerWindowsService : ServiceBase
    {
        private static TcpChannel channel;
        private WellKnownServiceTypeEntry entry;
        private WellKnownServiceTypeEntry entry2;
        private readonly int GC_TIME = 7;  // minutes waiting

        private static ObjRef service;

        private Timer timerGC;

        private static void Main()
        {
            ServiceBase serv = new CategorizerWindowsService();
            serv.ServiceName = "Renlatec Categorizer";
            ServiceBase.Run(serv);
        }

        protected override void OnStart(string[] args)
        {
            System.Runtime.Remoting.Channels.BinaryClientFormatterSinkProvider clientSink = null;
            // Setting the server sink to Full deserialization lets clients pass object references
            // to the server, which the default Low level rejects.
            System.Runtime.Remoting.Channels.BinaryServerFormatterSinkProvider serverSink = new BinaryServerFormatterSinkProvider();
            serverSink.TypeFilterLevel = TypeFilterLevel.Full;

            IDictionary properties = new Hashtable();
            // gl.portTCP returns the configured port when it parses to a value strictly between 0
            // and 65535, and 1500 otherwise.
            properties["port"] = ServerCategorizer.gl.portTCP;
            properties["typeFilterLevel"] = TypeFilterLevel.Full;
            // Listen on this machine only.
            properties["bindTo"] = "127.0.0.1";
            try
            {
                channel = new TcpChannel(properties, clientSink, serverSink);
            }
            catch (Exception)
            {
                throw;
            }
            // Passing false for ensureSecurity registers the channel without encryption or
            // authentication.
            ChannelServices.RegisterChannel(channel, false);

            string nameObject = "ServiceCategorizer";
            // With Singleton, one factory instance serves every client of a URI. Each
            // GetCategorizerObj call still builds a new CategorizerServer for the caller.
            WellKnownObjectMode modeObject = WellKnownObjectMode.Singleton;

            entry = new WellKnownServiceTypeEntry (typeof(CategorizerFactoryImpl), nameObject, modeObject);
            RemotingConfiguration.RegisterWellKnownServiceType( entry );

            nameObject = "ServiceCategorizer2";
            entry2 = new WellKnownServiceTypeEntry(typeof(CategorizerFactoryImpl2), nameObject, modeObject);
            RemotingConfiguration.RegisterWellKnownServiceType(entry2);

            // The due time and the period are both 1000 * 7 * 60 = 420000 ms, so the first
            // collection runs after seven minutes and then every seven minutes. The field keeps
            // the timer referenced, so the timer is not collected itself.
            timerGC = new Timer(new TimerCallback(functionForTimer), null, 1000*GC_TIME* 60, 1000 * GC_TIME * 60);
        }

        private void functionForTimer(object state)
        {
            // Waiting for finalizers between two collections lets the second pass reclaim objects
            // that were freed only by running finalizers.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }

        protected override void OnStop()
        {
            // Unregister tcp channel
            ChannelServices.UnregisterChannel(channel); 
        }
    }
}
