// Stands in for the SmartFox 2X client library (Sfs2X): connection, requests, events, users and rooms, over the wire of Transport.cs.
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using Sfs2X.Bitswarm;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Sfs2X.Util;

namespace Sfs2X
{
    /// <summary>
    /// The client. No thread of its own: Connect is synchronous, and ProcessEvents reads what the server
    /// has sent so far and raises every queued event on the caller's thread.
    /// </summary>
    public class SmartFox
    {
        readonly Dictionary<string, List<EventListenerDelegate>> listeners = new Dictionary<string, List<EventListenerDelegate>>();
        readonly Queue<BaseEvent> events = new Queue<BaseEvent>();
        Connection connection;
        ConfigData config;

        bool lagMonitor;
        int lagInterval, lagQueueSize;
        // the engine's clock: pings go out and lags are measured on the player loop's time, as the rounds run
        static long Now => (long)(UnityEngine.Host.now * 1000);
        long lastPing;
        readonly Queue<long> pingsSent = new Queue<long>();
        readonly Queue<int> lags = new Queue<int>();

        /// <summary>
        /// A plain flag that nothing here reads: events always wait in the queue for ProcessEvents,
        /// whereas the library with this set to false raises them on its own socket thread as they
        /// arrive.
        /// </summary>
        public bool ThreadSafeMode { get; set; }
        public bool IsConnected => connection != null && !connection.Closed;
        public User MySelf { get; private set; }
        public Room LastJoinedRoom { get; private set; }
        public UserManager UserManager { get; } = new UserManager();

        public void Connect(string host, int port)
        {
            Connect(new ConfigData { Host = host, Port = port });
        }

        public void Connect(ConfigData cfg)
        {
            config = cfg;
            connection?.Close();
            connection = null;
            // Blocks until the socket connects or fails, unlike the library's Connect, which
            // returns at once and connects in the background; CONNECTION is still raised only by a
            // later ProcessEvents.
            TcpClient client = new TcpClient();
            try
            {
                client.Connect(cfg.Host, cfg.Port);
                connection = new Connection(client.Client);
            }
            catch (SocketException)
            {
                client.Dispose();
            }
            Queue(SFSEvent.CONNECTION, new Dictionary<string, object> { { "success", connection != null } });
        }

        /// <summary>Closes the connection; CONNECTION_LOST {"reason": "manual"} follows on ProcessEvents.</summary>
        public void Disconnect()
        {
            if (connection == null) return;
            connection.Close();
            Lost("manual");
        }

        public void Send(IRequest request)
        {
            if (!IsConnected) return;
            SFSObject message = request.Message;
            if (request is LoginRequest && message.GetUtfString("zone") == null && config != null) message.PutUtfString("zone", config.Zone);
            connection.Send(message);
        }

        public void EnableLagMonitor(bool enabled, int intervalSeconds = 4, int queueSize = 10)
        {
            lagMonitor = enabled;
            lagInterval = intervalSeconds;
            lagQueueSize = queueSize;
            lastPing = Now;
            pingsSent.Clear();
            lags.Clear();
        }

        public void ProcessEvents()
        {
            if (connection != null)
            {
                if (lagMonitor && !connection.Closed && Now - lastPing >= lagInterval * 1000L)
                {
                    lastPing = Now;
                    pingsSent.Enqueue(lastPing);
                    connection.Send(Connection.Envelope("ping"));
                }
                foreach (SFSObject frame in connection.Read()) Handle(frame);
                if (connection != null && connection.Closed)
                {
                    connection.Close();
                    Lost("unknown");
                }
            }
            for (int n = events.Count; n > 0 && events.Count > 0; n--)
            {
                BaseEvent evt = events.Dequeue();
                if (!listeners.TryGetValue(evt.Type, out List<EventListenerDelegate> list)) continue;
                foreach (EventListenerDelegate listener in list.ToArray()) listener(evt);
            }
        }

        public void AddEventListener(string eventType, EventListenerDelegate listener)
        {
            if (!listeners.TryGetValue(eventType, out List<EventListenerDelegate> list)) listeners[eventType] = list = new List<EventListenerDelegate>();
            list.Add(listener);
        }

        public void RemoveEventListener(string eventType, EventListenerDelegate listener)
        {
            if (listeners.TryGetValue(eventType, out List<EventListenerDelegate> list)) list.Remove(listener);
        }

        public void RemoveAllEventListeners()
        {
            listeners.Clear();
        }

        void Handle(SFSObject frame)
        {
            switch (frame.GetUtfString("c"))
            {
                case "login_ok":
                    MySelf = new User(frame.GetInt("id"), frame.GetUtfString("name"), true);
                    UserManager.Add(MySelf);
                    Queue(SFSEvent.LOGIN, new Dictionary<string, object> { { "user", MySelf }, { "data", frame.GetSFSObject("p") } });
                    break;
                case "login_error":
                    Queue(SFSEvent.LOGIN_ERROR, new Dictionary<string, object> { { "errorMessage", frame.GetUtfString("message") }, { "errorCode", (short)0 } });
                    break;
                case "logout_ok":
                    LoggedOut();
                    Queue(SFSEvent.LOGOUT, new Dictionary<string, object>());
                    break;
                case "join_ok":
                    LastJoinedRoom = new Room(frame.GetInt("id"), frame.GetUtfString("room"));
                    Queue(SFSEvent.ROOM_JOIN, new Dictionary<string, object> { { "room", LastJoinedRoom } });
                    break;
                case "join_error":
                    Queue(SFSEvent.ROOM_JOIN_ERROR, new Dictionary<string, object> { { "errorMessage", frame.GetUtfString("message") }, { "errorCode", (short)0 } });
                    break;
                case "ext":
                    Queue(SFSEvent.EXTENSION_RESPONSE, new Dictionary<string, object> { { "cmd", frame.GetUtfString("cmd") }, { "params", frame.GetSFSObject("p") } });
                    break;
                case "pong":
                    if (pingsSent.Count == 0) break;
                    lags.Enqueue((int)(Now - pingsSent.Dequeue()));
                    while (lags.Count > lagQueueSize) lags.Dequeue();
                    long sum = 0;
                    foreach (int lag in lags) sum += lag;
                    Queue(SFSEvent.PING_PONG, new Dictionary<string, object> { { "lagValue", (int)(sum / lags.Count) } });
                    break;
            }
        }

        /// <summary>
        /// Only "manual" and "unknown" come out of this stub, while the library also reports idle,
        /// kick and ban disconnections as their own reasons.
        /// </summary>
        void Lost(string reason)
        {
            connection = null;
            LoggedOut();
            pingsSent.Clear();
            Queue(SFSEvent.CONNECTION_LOST, new Dictionary<string, object> { { "reason", reason } });
        }

        void LoggedOut()
        {
            MySelf = null;
            LastJoinedRoom = null;
            UserManager.Clear();
        }

        void Queue(string type, Dictionary<string, object> args)
        {
            events.Enqueue(new SFSEvent(type, args));
        }
    }
}

namespace Sfs2X.Util
{
    public class ConfigData
    {
        public string Host { get; set; }
        public int Port { get; set; }
        public string Zone { get; set; }
    }
}

namespace Sfs2X.Core
{
    public delegate void EventListenerDelegate(BaseEvent evt);

    public class BaseEvent
    {
        public BaseEvent(string type, IDictionary<string, object> args)
        {
            Type = type;
            Params = args ?? new Dictionary<string, object>();
        }

        public string Type { get; }
        public IDictionary<string, object> Params { get; }
    }

    /// <summary>Params: CONNECTION {success bool}, CONNECTION_LOST {reason "manual" | "unknown"}, LOGIN {user, data},
    /// LOGIN_ERROR and ROOM_JOIN_ERROR {errorMessage, errorCode short (always 0)}, ROOM_JOIN {room},
    /// EXTENSION_RESPONSE {cmd, params}, PING_PONG {lagValue int ms}, LOGOUT {}.</summary>
    public class SFSEvent : BaseEvent
    {
        public const string CONNECTION = "connection";
        public const string CONNECTION_LOST = "connectionLost";
        public const string LOGIN = "login";
        public const string LOGIN_ERROR = "loginError";
        public const string LOGOUT = "logout";
        public const string ROOM_JOIN = "roomJoin";
        public const string ROOM_JOIN_ERROR = "roomJoinError";
        public const string EXTENSION_RESPONSE = "extensionResponse";
        public const string PING_PONG = "pingPong";

        public SFSEvent(string type, IDictionary<string, object> args) : base(type, args)
        {
        }
    }
}

namespace Sfs2X.Entities
{
    public class User
    {
        public User(int id, string name, bool isItMe)
        {
            Id = id;
            Name = name;
            IsItMe = isItMe;
        }

        public int Id { get; }
        public string Name { get; }
        public bool IsItMe { get; }
    }

    public class Room
    {
        public Room(int id, string name)
        {
            Id = id;
            Name = name;
        }

        public int Id { get; }
        public string Name { get; }
    }

    /// <summary>The users this client knows: itself, once logged in.</summary>
    public class UserManager
    {
        readonly Dictionary<int, User> users = new Dictionary<int, User>();

        public User GetUserById(int id) => users.TryGetValue(id, out User user) ? user : null;

        internal void Add(User user) => users[user.Id] = user;
        internal void Clear() => users.Clear();
    }
}

namespace Sfs2X.Requests
{
    public interface IRequest
    {
        internal SFSObject Message { get; }
    }

    /// <summary>A null zone is filled with the ConfigData's Zone when sent.</summary>
    public class LoginRequest : IRequest
    {
        readonly SFSObject message = Connection.Envelope("login");

        public LoginRequest(string userName, string password, string zoneName, ISFSObject parameters = null)
        {
            message.PutUtfString("zone", zoneName);
            message.PutUtfString("user", userName);
            message.PutUtfString("pass", password);
            message.PutSFSObject("p", parameters ?? new SFSObject());
        }

        SFSObject IRequest.Message => message;
    }

    public class LogoutRequest : IRequest
    {
        SFSObject IRequest.Message => Connection.Envelope("logout");
    }

    public class JoinRoomRequest : IRequest
    {
        readonly SFSObject message = Connection.Envelope("join");

        public JoinRoomRequest(string roomName)
        {
            message.PutUtfString("room", roomName);
        }

        SFSObject IRequest.Message => message;
    }

    /// <summary>The server sends it to the session's room; <paramref name="room"/> is not sent.</summary>
    public class ExtensionRequest : IRequest
    {
        readonly SFSObject message = Connection.Envelope("ext");

        /// <summary>
        /// The room argument is ignored; the library's ExtensionRequest sends that room's id, so
        /// the server can direct the command to the room's extension instead of the session's
        /// current room.
        /// </summary>
        public ExtensionRequest(string cmd, ISFSObject parameters, Room room = null)
        {
            message.PutUtfString("cmd", cmd);
            message.PutSFSObject("p", parameters ?? new SFSObject());
        }

        SFSObject IRequest.Message => message;
    }
}
