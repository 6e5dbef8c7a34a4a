/*
 * Holds remote management settings: URI path, status upload host, port and connection tries, and
 * remote command host and port.
 */
using Core.Types;
using System;

namespace SelfCheckout.RemoteManagement.Configuration
{
    internal class RemoteManagementConfiguration
    {
        public String UriPath { get; set; }
        public String StatusUploadHost { get; set; }
        public Int32 StatusUploadPort { get; set; }
        public Int32 StatusUploadConnectionTries { get; set; }
        public String RemoteCommandExecutionHost { get; set; }
        public Int32 RemoteCommandExecutionPort { get; set; }

        /// <summary>
        /// Private, so outside code reaches the settings only through Instance.
        /// </summary>
        private RemoteManagementConfiguration() { }

        public static RemoteManagementConfiguration Instance => Singleton<RemoteManagementConfiguration>.Instance;
    }
}
