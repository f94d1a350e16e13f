/*
 * Keeps one SmartFox client for the scene and turns its events into calls on UIManager and the two
 * public events. Login must run first: it builds the client, registers every handler and connects,
 * and OnConnection then sends the login with the stored credentials. Each listener runs from
 * Update through ProcessEvents, because ThreadSafeMode queues events until then. A failed or lost
 * connection sets sfs to null, so IsConnected turns false and the next Login builds a fresh
 * client. The send methods use whatever client Login last created.
 */
using System;
using System.Collections.Generic;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using UnityEngine;

namespace Aptitude
{
    /// <summary>
    /// Holds the connection to the SmartFox server: connects, logs in to the zone,
    /// joins game rooms, sends extension requests and hands the replies and the lag on.
    /// </summary>
    public class SFSConnect : MonoBehaviour
    {
        static SFSConnect sfsConnect;

        /// <summary>
        /// Looks up the first SFSConnect in the scene on first use and caches it; if none exists it
        /// returns null and searches again on the next call.
        /// </summary>
        public static SFSConnect Instance
        {
            get
            {
                if (sfsConnect == null)
                {
                    sfsConnect = (SFSConnect)FindObjectOfType(typeof(SFSConnect));
                }
                return sfsConnect;
            }
        }

        /// <summary>
        /// Public fields are serialized, so values set in the Inspector replace these initializers.
        /// </summary>
        public string host = "127.0.0.1";
        public int port = 9933;
        public string zone = "Arcade";

        //room name of each game
        public static readonly Dictionary<string, UIManager.GameType> roomGames = new Dictionary<string, UIManager.GameType>
        {
            { "TC1", UIManager.GameType.TRIPLE_CHANCE }, { "DC1", UIManager.GameType.DOUBLE_CHANCE },
            { "STW1", UIManager.GameType.GameS2W }, { "STW2", UIManager.GameType.GameS2W2 },
            { "JJ1", UIManager.GameType.GameJJ }, { "LC12_1", UIManager.GameType.LC12 },
            { "RT1", UIManager.GameType.RT1 }, { "RT2", UIManager.GameType.RT2 }, { "RT3", UIManager.GameType.RT3 },
        };

        /// <summary>
        /// Every extension reply arrives here as command and params, and so do room-join failures
        /// under the command "join_room".
        /// </summary>
        public event Action<string, ISFSObject> onExtensionResponse;
        public event Action<int> onPingPong;

        SmartFox sfs;
        string userName, password;
        Action<ISFSObject> onLogin;
        Action<string> onLoginError;

        public static bool IsConnected
        {
            get { return Instance != null && Instance.sfs != null && Instance.sfs.IsConnected; }
        }

        void Update()
        {
            if (sfs != null)
            {
                // With ThreadSafeMode on, queued events are dispatched only here, so handlers run
                // on Unity's main thread once per frame.
                sfs.ProcessEvents();
            }
        }

        //connects if needed, then logs in to the zone
        public void Login(string userName, string password, Action<ISFSObject> onLogin, Action<string> onLoginError)
        {
            // Stored because the login request is sent later from OnConnection, after the
            // connection succeeds.
            this.userName = userName;
            this.password = password;
            this.onLogin = onLogin;
            this.onLoginError = onLoginError;
            if (IsConnected)
            {
                sfs.Send(new LoginRequest(userName, password, zone));
                return;
            }
            if (sfs != null)
            {
                // Listeners are removed before disconnecting, so the old client's events no longer
                // reach these handlers.
                sfs.RemoveAllEventListeners();
                sfs.Disconnect();
            }
            sfs = new SmartFox();
            sfs.ThreadSafeMode = true;
            sfs.AddEventListener(SFSEvent.CONNECTION, OnConnection);
            sfs.AddEventListener(SFSEvent.CONNECTION_LOST, OnConnectionLost);
            sfs.AddEventListener(SFSEvent.LOGIN, OnLogin);
            sfs.AddEventListener(SFSEvent.LOGIN_ERROR, OnLoginError);
            sfs.AddEventListener(SFSEvent.LOGOUT, OnLogout);
            sfs.AddEventListener(SFSEvent.ROOM_JOIN, OnRoomJoin);
            sfs.AddEventListener(SFSEvent.ROOM_JOIN_ERROR, OnRoomJoinError);
            sfs.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtension);
            sfs.AddEventListener(SFSEvent.PING_PONG, OnPingPong);
            sfs.Connect(host, port);
        }

        void OnConnection(BaseEvent evt)
        {
            if ((bool)evt.Params["success"])
            {
                // The lag monitor produces the PING_PONG events that OnPingPong forwards.
                sfs.EnableLagMonitor(true);
                sfs.Send(new LoginRequest(userName, password, zone));
            }
            else
            {
                Debug.Log("Connection failed");
                // Dropping the client makes IsConnected false and forces Login to build a new one.
                sfs = null;
                UIManager.Instance.networkErrorPanel.SetActive(true);
            }
        }

        void OnConnectionLost(BaseEvent evt)
        {
            Debug.Log("Connection lost: " + evt.Params["reason"]);
            sfs = null;
            UIManager.Instance.networkErrorPanel.SetActive(true);
        }

        void OnLogin(BaseEvent evt)
        {
            onLogin((ISFSObject)evt.Params["data"]);
        }

        void OnLoginError(BaseEvent evt)
        {
            onLoginError((string)evt.Params["errorMessage"]);
        }

        void OnLogout(BaseEvent evt)
        {
            UIManager.Instance.EnableHeader(false);
            UIManager.Instance.RestLoginAndLobby(true, false);
        }

        void OnRoomJoin(BaseEvent evt)
        {
            Room room = (Room)evt.Params["room"];
            // The joined room's name must be a key of roomGames for the game to switch.
            UIManager.Instance.SwitchGame(roomGames[room.Name]);
        }

        void OnRoomJoinError(BaseEvent evt)
        {
            ISFSObject data = new SFSObject();
            // The error text is wrapped as "message" so subscribers can handle it like any other
            // extension reply.
            data.PutUtfString("message", (string)evt.Params["errorMessage"]);
            OnExtension("join_room", data);
        }

        void OnExtension(BaseEvent evt)
        {
            OnExtension((string)evt.Params["cmd"], (ISFSObject)evt.Params["params"]);
        }

        void OnExtension(string cmd, ISFSObject data)
        {
            if (onExtensionResponse != null)
            {
                onExtensionResponse(cmd, data);
            }
        }

        void OnPingPong(BaseEvent evt)
        {
            if (onPingPong != null)
            {
                onPingPong((int)evt.Params["lagValue"]);
            }
        }

        public void SendExtensionRequest(string cmd, ISFSObject data)
        {
            // The request goes to the extension of the room joined last.
            sfs.Send(new ExtensionRequest(cmd, data, sfs.LastJoinedRoom));
        }

        public void JoinRoom(string roomName)
        {
            sfs.Send(new JoinRoomRequest(roomName));
        }

        public void SendLogoutRequest()
        {
            sfs.Send(new LogoutRequest());
        }

        public User GetUserById(int id)
        {
            return sfs.UserManager.GetUserById(id);
        }

        public User MySelf()
        {
            return sfs.MySelf;
        }

        public void OnApplicationQuit()
        {
            if (sfs != null && sfs.IsConnected)
            {
                sfs.Disconnect();
            }
        }
    }
}
