// Stands in for the SmartFoxServer 2X game server (zone and room extensions): accounts, login, rooms, claims and records (plain, in-process).
using System;
using System.Collections.Generic;
using Sfs2X.Entities.Data;
using UnityEngine;

namespace StubServer
{
    public class Account
    {
        public int id;
        public string name;
        public string password;
        public long balance;
        /// <summary>Room names of the games the account may play.</summary>
        public List<string> games;
        public bool autoClaim;
    }

    /// <summary>One bet of a ticket: a seat, or a group of seats (JJ, RT) under its group id.</summary>
    public class Bet
    {
        public string groupId;
        public string[] seats;
        public int stake;
    }

    public class Ticket
    {
        public long id;
        public string user;
        /// <summary>Room name.</summary>
        public string game;
        public long drawId;
        public List<Bet> bets;
        public long play;
        public long win;
        public bool claimed;
        public bool cancelled;
        public DateTime time;
    }

    public class Result
    {
        /// <summary>Room name.</summary>
        public string game;
        public long drawId;
        public string result;
        public DateTime time;
    }

    /// <summary>
    /// The server, on a "GameServer" object kept across scenes: Update reads the clients (no thread) and
    /// runs every room's round on the engine's simulated time.
    /// </summary>
    public class GameServer : MonoBehaviour
    {
        public System.Random random = new System.Random();
        /// <summary>Simulated seconds from `lucky` to `reset`: the client's countdown has surely reached 0 and its spin and
        /// win display (up to about 11 seconds after its 0, RT2; LC12 waits longer, see GameRoom.extraResetDelay) are over; a `reset` that comes earlier is lost on the client.</summary>
        public float resetDelay = 15;
        /// <summary>Results sent in `init` and `lucky`, newest first.</summary>
        public int historyLength = 10;
        /// <summary>The client version the server asks for; an older client is told to update.</summary>
        public string clientVersion = "1.0";

        public List<Account> accounts = new List<Account>
        {
            new Account { id = 1, name = "demo", password = "demo", balance = 10000,
                games = new List<string> { "TC1", "DC1", "STW1", "STW2", "JJ1", "LC12_1", "RT1", "RT2", "RT3" } },
            new Account { id = 2, name = "guest", password = "guest", balance = 500,
                games = new List<string> { "STW1", "RT1", "LC12_1" } },
        };

        public List<GameRoom> rooms = new List<GameRoom>
        {
            new GameRoom("TC1", GameRoom.Numbers(1000, 3), 90) { suffixSeats = true, payout = Payout.AtDraw },
            new GameRoom("DC1", GameRoom.Numbers(100, 2), 120) { suffixSeats = true, payout = Payout.AtDraw },
            new GameRoom("STW1", GameRoom.Numbers(10, 1), 90) { payout = Payout.OnClaim },
            new GameRoom("STW2", GameRoom.Numbers(10, 1), 90) { payout = Payout.AutoClaim, betData = true },
            new GameRoom("JJ1", GameRoom.Cards, 60) { payout = Payout.AtDraw },
            new GameRoom("LC12_1", GameRoom.Cards, 120) { payout = Payout.AutoClaim, betData = true, extraResetDelay = 5 },
            new GameRoom("RT1", GameRoom.Numbers(38, 1), 90) { payout = Payout.OnClaim },
            new GameRoom("RT2", GameRoom.Numbers(38, 1), 90) { payout = Payout.AtDraw },
            new GameRoom("RT3", GameRoom.Numbers(38, 1), 90) { payout = Payout.OnClaim },
        };

        public List<Ticket> tickets = new List<Ticket>();
        public List<Result> results = new List<Result>();

        public SfsServerTransport transport;
        /// <summary>The HTTP side (tickets, results, report, downloads), on 127.0.0.1 at a free port.</summary>
        public HttpServer http;
        /// <summary>Simulated seconds since the server started.</summary>
        public double clock;
        readonly DateTime startedAt = DateTime.Now;
        long lastTicketId = 1000, lastDrawId = 100000;
        static GameServer current;

        /// <summary>The server's time: its start plus the simulated time since.</summary>
        public DateTime Now => startedAt.AddSeconds(clock);
        public int Port => transport.Port;
        public int HttpPort => http.Port;

        public static GameServer Start(string host, int port)
        {
            current?.transport.Stop();      // Host.Reset destroys objects without OnDestroy
            current?.http.Stop();
            GameObject go = new GameObject("GameServer");
            DontDestroyOnLoad(go);
            current = go.AddComponent<GameServer>();
            current.transport = new SfsServerTransport
            {
                OnLogin = current.Login,
                OnLogout = current.Logout,
                OnJoin = current.Join,
                OnExtension = current.Extension,
                OnDisconnect = current.Leave,
            };
            current.transport.Start(host, port);
            current.http = new HttpServer(current);
            current.http.Start(0);
            return current;
        }

        void Start()
        {
            foreach (GameRoom room in rooms) room.Open(this);
        }

        void Update()
        {
            transport.Poll();
            clock += Time.deltaTime;
            foreach (GameRoom room in rooms) room.Advance(this, Time.deltaTime);
        }

        void OnDestroy()
        {
            transport.Stop();
            http.Stop();
        }

        internal long NextTicketId() => ++lastTicketId;
        internal long NextDrawId() => ++lastDrawId;
        internal Account AccountOf(string name) => accounts.Find(a => a.name == name);

        void Login(Session session, string zone, string user, string password, ISFSObject parameters)
        {
            Account account = accounts.Find(a => a.name == user && a.password == password);
            if (account == null)
            {
                session.SendLoginError("Invalid user name or password");
                return;
            }
            SFSObject data = new SFSObject();
            data.PutInt("balance", (int)account.balance);
            data.PutUtfString("games", string.Join(",", account.games));
            data.PutUtfString("version", clientVersion);
            session.SendLoginOk(account.id, account.name, data);
        }

        void Logout(Session session)
        {
            Leave(session);
            session.SendLogoutOk();
        }

        void Join(Session session, string roomName)
        {
            Account account = AccountOf(session.UserName);
            int index = rooms.FindIndex(r => r.name == roomName);
            if (account == null || index < 0 || !account.games.Contains(roomName))
            {
                session.SendJoinError("You are not authorized to join this room");
                return;
            }
            Leave(session);
            session.SendJoinOk(index + 1, roomName);
        }

        void Leave(Session session)
        {
            foreach (GameRoom room in rooms) room.players.Remove(session);
        }

        void Extension(Session session, string cmd, ISFSObject p)
        {
            Account account = AccountOf(session.UserName);
            if (account == null) return;
            SFSObject reply = new SFSObject();
            switch (cmd)
            {
                case "password_change":
                    bool right = p.GetText("cur_password") == account.password;
                    if (right) account.password = p.GetText("new_password");
                    session.SendExtension(right ? "password_change_success" : "password_change_invalid", reply);
                    break;
                case "PRINTER_AUTO_CLAIM":
                    account.autoClaim = p.GetBool("auto_claim");
                    reply.PutBool("auto_claim", account.autoClaim);
                    session.SendExtension("auto_claim", reply);
                    break;
                case "PRINTER_CLAIM_TICKET":
                    Ticket ticket = tickets.Find(t => t.id == p.GetLong("ticket_id") && t.user == account.name);
                    bool claimable = ticket != null && ticket.win > 0 && !ticket.claimed && !ticket.cancelled;
                    if (claimable) Claim(account, ticket);
                    reply.PutLong("ticket_id", claimable ? ticket.id : 0);
                    reply.PutLong("balance", account.balance);
                    session.SendExtension("claim_ticket", reply);
                    break;
                case "PRINTER_DELETE":
                    // only a ticket of the draw now open for bets
                    ticket = tickets.Find(t => t.id == p.GetLong("ticket_id") && t.user == account.name);
                    GameRoom room = ticket == null ? null : rooms.Find(r => r.name == ticket.game);
                    bool open = room != null && !ticket.cancelled && ticket.drawId == room.drawId && !room.drawn;
                    if (open)
                    {
                        ticket.cancelled = true;
                        account.balance += ticket.play;
                    }
                    reply.PutLong("ticket_id", open ? ticket.id : 0);
                    reply.PutLong("balance", account.balance);
                    session.SendExtension("delete", reply);
                    break;
                case "PRINTER_CLAIM_TODAY_TICKETS":
                    // the game's unclaimed wins of today, or of the days from_date..to_date (epoch ms of midnights) from the info panel
                    long today = DayMs(Now), from = p.ContainsKey("from_date") ? p.GetLong("from_date") : today;
                    long to = p.ContainsKey("to_date") ? p.GetLong("to_date") : today;
                    int claimed = 0;
                    foreach (Ticket t in tickets)
                        if (t.user == account.name && (session.RoomName == null || t.game == session.RoomName) && t.win > 0 && !t.claimed
                            && !t.cancelled && DayMs(t.time) >= from && DayMs(t.time) <= to)
                        {
                            Claim(account, t);
                            claimed++;
                        }
                    reply.PutLong("balance", account.balance);
                    reply.PutBool("claimed", claimed > 0);
                    session.SendExtension("claim_today_tickets", reply);
                    break;
                default:
                    rooms.Find(r => r.name == session.RoomName)?.Request(this, session, account, cmd, p);
                    break;
            }
        }

        internal static void Claim(Account account, Ticket ticket)
        {
            account.balance += ticket.win;
            ticket.claimed = true;
        }

        // midnight of t's day as epoch milliseconds, as CalendarController.date gives it
        internal static long DayMs(DateTime t) => (long)(t.Date - new DateTime(1970, 1, 1)).TotalMilliseconds;
    }
}
