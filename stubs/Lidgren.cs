// Replacement for Lidgren.Library.Network, the old Lidgren networking API that no registry serves: the members Alone's LAN
// mode calls, working over UDP. A server answers discovery, takes connections and drops those it has not heard from for a few
// seconds; messages carry strings. Events are raised from Heartbeat, on the caller's thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Lidgren.Library.Network
{
    public enum NetConnectionStatus { Connecting, Connected, Disconnected }
    public enum NetChannel { ReliableUnordered }
    public enum NetLogEntryTypes { None }

    public class NetAppConfiguration
    {
        public NetAppConfiguration(string applicationIdentifier) : this(applicationIdentifier, 0) { }
        public NetAppConfiguration(string applicationIdentifier, int port)
        {
            ApplicationIdentifier = applicationIdentifier;
            Port = port;
        }
        public string ApplicationIdentifier { get; set; }
        public int Port { get; set; }
        public int MaximumConnections { get; set; }
        public string ServerName { get; set; }
        public int ReceiveBufferSize { get; set; }
    }

    public class NetLog
    {
        public NetLogEntryTypes IgnoreTypes { get; set; }
        public bool IsOutputToFileEnabled { get; set; }
        public string OutputFileName { get; set; }

        internal void Write(string entry)
        {
            if (IsOutputToFileEnabled) File.AppendAllText(OutputFileName, DateTime.Now.ToString("HH:mm:ss.fff") + " " + entry + "<br>\n");
        }
    }

    public class NetMessage
    {
        MemoryStream data;
        public NetMessage() { data = new MemoryStream(); }
        internal NetMessage(byte[] packet) { data = new MemoryStream(packet, 1, packet.Length - 1); }
        public void Write(string value) { new BinaryWriter(data).Write(value); }
        public string ReadString() { return new BinaryReader(data).ReadString(); }
        internal byte[] ToArray() { return data.ToArray(); }
    }

    public class NetConnection
    {
        internal IPEndPoint endPoint;
        internal DateTime lastHeard = DateTime.Now;
        public NetConnectionStatus Status { get; internal set; }
    }

    public class NetStatusEventArgs : EventArgs
    {
        public NetConnection Connection { get; internal set; }
    }

    public class NetServerInfo
    {
        public string ServerName { get; internal set; }
        public IPEndPoint RemoteEndpoint { get; internal set; }
    }

    public class NetServerDiscoveredEventArgs : EventArgs
    {
        public NetServerInfo ServerInformation { get; internal set; }
    }

    public abstract class NetBase
    {
        protected const byte Discover = 1, DiscoverAnswer = 2, ConnectAsk = 3, ConnectAnswer = 4, Data = 5, KeepAlive = 6;
        static readonly TimeSpan timeout = TimeSpan.FromSeconds(3);
        UdpClient socket;
        NetLog log;
        Queue<NetMessage> received = new Queue<NetMessage>();
        DateTime lastKeepAlive;
        protected List<NetConnection> connections = new List<NetConnection>();

        protected NetBase(NetAppConfiguration configuration, NetLog log, int port)
        {
            Configuration = configuration;
            this.log = log;
            socket = new UdpClient(new IPEndPoint(IPAddress.Any, port));
        }

        public NetAppConfiguration Configuration { get; private set; }
        public event EventHandler<NetStatusEventArgs> StatusChanged;

        public NetMessage ReadMessage()
        {
            return received.Count > 0 ? received.Dequeue() : null;
        }

        // Reads what has arrived, raises the events it brings, drops silent connections and keeps the others alive.
        public void Heartbeat()
        {
            while (socket.Available > 0)
            {
                IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                byte[] packet;
                try { packet = socket.Receive(ref from); }
                catch (SocketException) { continue; }
                if (packet.Length == 0) continue;
                NetConnection connection = connections.Find(c => c.endPoint.Equals(from));
                if (connection != null) connection.lastHeard = DateTime.Now;
                if (packet[0] == Data && connection != null && connection.Status == NetConnectionStatus.Connected) received.Enqueue(new NetMessage(packet));
                else Receive(packet[0], Encoding.UTF8.GetString(packet, 1, packet.Length - 1), from, connection);
            }
            foreach (NetConnection connection in connections.ToArray())
            {
                if (DateTime.Now - connection.lastHeard > timeout)
                {
                    connections.Remove(connection);
                    SetStatus(connection, NetConnectionStatus.Disconnected);
                }
            }
            if (DateTime.Now - lastKeepAlive > TimeSpan.FromSeconds(1))
            {
                lastKeepAlive = DateTime.Now;
                foreach (NetConnection connection in connections) Send(KeepAlive, "", connection.endPoint);
            }
        }

        protected abstract void Receive(byte type, string text, IPEndPoint from, NetConnection connection);

        protected void SetStatus(NetConnection connection, NetConnectionStatus status)
        {
            connection.Status = status;
            log.Write(connection.endPoint + " " + status);
            if (StatusChanged != null) StatusChanged(this, new NetStatusEventArgs { Connection = connection });
        }

        protected void Send(byte type, string text, IPEndPoint to)
        {
            byte[] body = Encoding.UTF8.GetBytes(text);
            Send(type, body, to);
        }

        protected void Send(byte type, byte[] body, IPEndPoint to)
        {
            byte[] packet = new byte[body.Length + 1];
            packet[0] = type;
            body.CopyTo(packet, 1);
            socket.Send(packet, packet.Length, to);
        }
    }

    public class NetServer : NetBase
    {
        public NetServer(NetAppConfiguration configuration, NetLog log) : base(configuration, log, configuration.Port) { }

        public List<NetConnection> Connections { get { return connections; } }

        /// <summary>
        /// The channel argument is ignored. Each message goes out as one UDP datagram that is never
        /// acknowledged or resent, so it can be lost, duplicated or reordered. Lidgren's
        /// ReliableUnordered channel, by contrast, resends until the message arrives.
        /// </summary>
        public void SendMessage(NetMessage message, NetConnection connection, NetChannel channel)
        {
            Send(Data, message.ToArray(), connection.endPoint);
        }

        protected override void Receive(byte type, string text, IPEndPoint from, NetConnection connection)
        {
            if (type == Discover && text == Configuration.ApplicationIdentifier) Send(DiscoverAnswer, Configuration.ServerName, from);
            if (type == ConnectAsk && connection == null && connections.Count < Configuration.MaximumConnections)
            {
                connection = new NetConnection { endPoint = from };
                connections.Add(connection);
                SetStatus(connection, NetConnectionStatus.Connecting);
                Send(ConnectAnswer, "", from);
                SetStatus(connection, NetConnectionStatus.Connected);
            }
        }
    }

    public class NetClient : NetBase
    {
        public NetClient(NetAppConfiguration configuration, NetLog log) : base(configuration, log, 0) { }

        public event EventHandler<NetServerDiscoveredEventArgs> ServerDiscovered;

        public void DiscoverKnownServer(string host, int port)
        {
            foreach (IPAddress address in Dns.GetHostAddresses(host))
            {
                if (address.AddressFamily == AddressFamily.InterNetwork)
                {
                    Send(Discover, Configuration.ApplicationIdentifier, new IPEndPoint(address, port));
                    return;
                }
            }
        }

        public void Connect(IPAddress address, int port)
        {
            NetConnection connection = new NetConnection { endPoint = new IPEndPoint(address, port) };
            connections.Add(connection);
            SetStatus(connection, NetConnectionStatus.Connecting);
            Send(ConnectAsk, "", connection.endPoint);
        }

        /// <summary>
        /// As on the server, the channel is ignored. Each connected connection gets one
        /// unacknowledged datagram, not Lidgren's reliable delivery.
        /// </summary>
        public void SendMessage(NetMessage message, NetChannel channel)
        {
            foreach (NetConnection connection in connections)
            {
                if (connection.Status == NetConnectionStatus.Connected) Send(Data, message.ToArray(), connection.endPoint);
            }
        }

        protected override void Receive(byte type, string text, IPEndPoint from, NetConnection connection)
        {
            if (type == DiscoverAnswer && ServerDiscovered != null)
            {
                ServerDiscovered(this, new NetServerDiscoveredEventArgs { ServerInformation = new NetServerInfo { ServerName = text, RemoteEndpoint = from } });
            }
            if (type == ConnectAnswer && connection != null && connection.Status == NetConnectionStatus.Connecting) SetStatus(connection, NetConnectionStatus.Connected);
        }
    }
}
