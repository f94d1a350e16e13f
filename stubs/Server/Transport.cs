// Stands in for SmartFoxServer 2X's network layer: the server side of the Sfs2X replacement's wire protocol (stubs/Sfs2X/Transport.cs).
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using Sfs2X.Bitswarm;
using Sfs2X.Entities.Data;

namespace StubServer
{
    /// <summary>One client connection. The Send helpers answer it and keep UserId, UserName, Zone and RoomName up to date.</summary>
    public class Session
    {
        internal readonly Connection connection;

        internal Session(int id, Connection connection)
        {
            Id = id;
            this.connection = connection;
        }

        /// <summary>Connection number, from 1.</summary>
        public int Id { get; }
        public int UserId { get; set; }
        public string UserName { get; set; }
        /// <summary>Zone of the last login request.</summary>
        public string Zone { get; set; }
        public string RoomName { get; set; }
        public Dictionary<string, object> Properties { get; } = new Dictionary<string, object>();

        public void SendLoginOk(int id, string name, ISFSObject data)
        {
            UserId = id;
            UserName = name;
            SFSObject envelope = Connection.Envelope("login_ok");
            envelope.PutInt("id", id);
            envelope.PutUtfString("name", name);
            envelope.PutSFSObject("p", data ?? new SFSObject());
            connection.Send(envelope);
        }

        public void SendLoginError(string message)
        {
            SFSObject envelope = Connection.Envelope("login_error");
            envelope.PutUtfString("message", message);
            connection.Send(envelope);
        }

        public void SendLogoutOk()
        {
            UserId = 0;
            UserName = null;
            RoomName = null;
            connection.Send(Connection.Envelope("logout_ok"));
        }

        public void SendJoinOk(int roomId, string roomName)
        {
            RoomName = roomName;
            SFSObject envelope = Connection.Envelope("join_ok");
            envelope.PutInt("id", roomId);
            envelope.PutUtfString("room", roomName);
            connection.Send(envelope);
        }

        public void SendJoinError(string message)
        {
            SFSObject envelope = Connection.Envelope("join_error");
            envelope.PutUtfString("message", message);
            connection.Send(envelope);
        }

        public void SendExtension(string cmd, ISFSObject parameters)
        {
            SFSObject envelope = Connection.Envelope("ext");
            envelope.PutUtfString("cmd", cmd);
            envelope.PutSFSObject("p", parameters ?? new SFSObject());
            connection.Send(envelope);
        }
    }

    /// <summary>
    /// Listens for SmartFox clients. No thread of its own: Poll accepts, reads and calls the hooks on the
    /// caller's thread; the hooks answer through the Session's Send helpers. Pings are answered here.
    /// </summary>
    public class SfsServerTransport
    {
        /// <summary>(session, zone, user name, password, login parameters)</summary>
        public Action<Session, string, string, string, ISFSObject> OnLogin;
        public Action<Session> OnLogout;
        /// <summary>(session, room name)</summary>
        public Action<Session, string> OnJoin;
        /// <summary>(session, cmd, parameters)</summary>
        public Action<Session, string, ISFSObject> OnExtension;
        /// <summary>The client has gone (the session is already out of Sessions).</summary>
        public Action<Session> OnDisconnect;

        TcpListener listener;
        readonly List<Session> sessions = new List<Session>();
        int lastId;

        public IReadOnlyList<Session> Sessions => sessions;
        /// <summary>The port listened on (the one chosen by the system when Start was given 0).</summary>
        public int Port { get; private set; }

        public void Start(string host, int port)
        {
            IPAddress address = IPAddress.TryParse(host, out IPAddress parsed) ? parsed : Dns.GetHostAddresses(host)[0];
            listener = new TcpListener(address, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        public void Stop()
        {
            foreach (Session session in sessions) session.connection.Close();
            sessions.Clear();
            listener?.Stop();
            listener = null;
        }

        public void Poll()
        {
            if (listener == null) return;
            while (listener.Pending()) sessions.Add(new Session(++lastId, new Connection(listener.AcceptSocket())));
            foreach (Session session in sessions.ToArray())
            {
                foreach (SFSObject frame in session.connection.Read()) Handle(session, frame);
                if (session.connection.Closed && sessions.Remove(session))
                {
                    session.connection.Close();
                    OnDisconnect?.Invoke(session);
                }
            }
        }

        void Handle(Session session, SFSObject frame)
        {
            ISFSObject p = frame.GetSFSObject("p");
            switch (frame.GetUtfString("c"))
            {
                case "login":
                    session.Zone = frame.GetUtfString("zone");
                    OnLogin?.Invoke(session, session.Zone, frame.GetUtfString("user"), frame.GetUtfString("pass"), p);
                    break;
                case "logout":
                    OnLogout?.Invoke(session);
                    break;
                case "join":
                    OnJoin?.Invoke(session, frame.GetUtfString("room"));
                    break;
                case "ext":
                    OnExtension?.Invoke(session, frame.GetUtfString("cmd"), p);
                    break;
                case "ping":
                    session.connection.Send(Connection.Envelope("pong"));
                    break;
            }
        }
    }
}
