using System;
using System.Net;
using System.Net.Sockets;
using CyviNia.GamerGift.Services;
using CyviNia.GamerGift.Stubs;
using Xunit;

namespace CyviNia.GamerGift.Tests
{
    /// <summary>
    /// One stand-in platform server on a free loopback port for all the service tests, with
    /// Constants pointed at it; the services' caches are per process, so the tests share it.
    /// </summary>
    public class ServerFixture : IDisposable
    {
        public ServerFixture()
        {
            Address = "http://127.0.0.1:" + FreePort() + "/";
            Server = new PlatformServer(Address);
            Server.Start();
            Constants.ServerAddress = Address;
            Constants.OemKey = "test-oem-key";
        }

        public string Address { get; }

        public PlatformServer Server { get; }

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose() => Server.Dispose();
    }

    [CollectionDefinition("server")]
    public class ServerCollection : ICollectionFixture<ServerFixture>
    {
    }
}
