/*
 * Sets up and connects to .NET Remoting TCP channels for two singleton endpoints: a command object
 * served at desktop_call and a request object at default_call. A process calls one of the Register
 * methods to host an endpoint on a port, and a client calls the matching Connect method with the
 * same port to get a proxy. Ports come from GetPort, which adds a process id to 37000, or from the
 * fixed default port.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Channels.Tcp;
using System.Windows.Forms;
using Charting;
using App.Views;
using TestCentre;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting;
using System.Security.Principal;

namespace App.Services
{
    class RemotingHost
    {
        /**
         * CONST
         **/
        public const int BasePort = 37000;
        public const string TestCentreCommand = "testcentre_command";
        public const string TestCentreRequest = "testcentre_request";

        /**
         * CHANNEL OPEN
         **/
        public static int GetPort(int pid) { return 37000 + pid; }
        /// <summary>
        /// GetPort adds the pid to 37000, so pid 1234 gives 38234; this default sits one below that
        /// base.
        /// </summary>
        public static int GetDefaultPort() { return 36999; }

        /**
         * SERVER START
         **/
        public static void RegisterCommandChannel(int port) {

            //binary serializer
            var serverProvider = new BinaryServerFormatterSinkProvider();
            // The Low filter level limits which types the binary formatter will deserialize; the
            // channel properties below repeat the same level.
            serverProvider.TypeFilterLevel = System.Runtime.Serialization.Formatters.TypeFilterLevel.Low;

            //disable exception for custom channels
            RemotingConfiguration.CustomErrorsMode = CustomErrorsModes.Off;

            //register channel
            ChannelServices.RegisterChannel(
                new TcpChannel(new Dictionary<string, object> {
                    { cst_.Port, port },
                    { cst_.FILT_LEV, System.Runtime.Serialization.Formatters.TypeFilterLevel.Low },
                    { cst_.CHAN_NAME, TestCentreCommand },
                    { "rejectRemoteRequests", true }
                },
                null, serverProvider), false);

            //register service
            RemotingConfiguration.RegisterWellKnownServiceType(typeof(CommandRemoteObject), "desktop_call", WellKnownObjectMode.Singleton);
        }

        /// <summary>
        /// Same steps as RegisterCommandChannel, but with its own channel name and the
        /// RequestRemoteObject type. Because the names differ, both can be registered in one
        /// process on different ports, but registering either one twice throws.
        /// rejectRemoteRequests limits the listener to connections from the local machine.
        /// </summary>
        public static void RegisterRequestChannel(int port)
        {

            //binary serializer
            var serverProvider = new BinaryServerFormatterSinkProvider();
            serverProvider.TypeFilterLevel = System.Runtime.Serialization.Formatters.TypeFilterLevel.Low;

            //disable exception for custom channels
            RemotingConfiguration.CustomErrorsMode = CustomErrorsModes.Off;

            //register channel
            ChannelServices.RegisterChannel(
                new TcpChannel(new Dictionary<string, object> {
                    { cst_.Port, port },
                    { cst_.FILT_LEV, System.Runtime.Serialization.Formatters.TypeFilterLevel.Low },
                    { cst_.CHAN_NAME, TestCentreRequest },
                    { "rejectRemoteRequests", true }
                },
                null, serverProvider), false);

            //register service
            RemotingConfiguration.RegisterWellKnownServiceType(typeof(RequestRemoteObject), "default_call", WellKnownObjectMode.Singleton);
        }

        /**
         * PORT CONNECT
         **/
        public static CommandRemoteObject ConnectCommand(int port, string host = "localhost") {
            // Activator.GetObject only builds a transparent proxy from the formatted URL. Nothing
            // connects until a method is called, so a wrong port only shows up then, as a remoting
            // exception.
            return (CommandRemoteObject)Activator.GetObject(typeof(CommandRemoteObject), string.Format(cst_.CONNECT_PORT, host, port, "desktop_call"));
        }

        public static RequestRemoteObject ConnectRequest(int port, string host = "localhost")
        {
            return (RequestRemoteObject)Activator.GetObject(typeof(RequestRemoteObject), string.Format(cst_.CONNECT_PORT, host, port, "default_call"));
        }
    }
}
