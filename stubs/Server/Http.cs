// Stands in for the ticket server's REST side (the HTTP paths InfoPanel, Report and UpdateDialog request), on 127.0.0.1 (plain).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace StubServer
{
    /// <summary>
    /// Answers GETs from the game server's recorded tickets and results. It runs on its own thread: the client's WWW
    /// waits for the answer on the player loop's thread, so the records don't change while a request is answered.
    /// </summary>
    public class HttpServer
    {
        readonly GameServer server;
        TcpListener listener;

        public HttpServer(GameServer server)
        {
            this.server = server;
        }

        /// <summary>The port listened on (the one chosen by the system when Start was given 0).</summary>
        public int Port { get; private set; }

        public void Start(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(Accept) { IsBackground = true, Name = "HttpServer" }.Start();
        }

        public void Stop() => listener?.Stop();

        void Accept()
        {
            try
            {
                while (true)
                {
                    using TcpClient client = listener.AcceptTcpClient();
                    Answer(client.GetStream());
                }
            }
            catch (SocketException) { }         // stopped
            catch (ObjectDisposedException) { }
        }

        // one request (GET, head only), one answer, then the connection closes
        void Answer(NetworkStream stream)
        {
            StreamReader reader = new StreamReader(stream, Encoding.ASCII);
            string[] request = (reader.ReadLine() ?? "").Split(' ');
            while (!string.IsNullOrEmpty(reader.ReadLine())) { }
            string target = request.Length > 1 ? request[1] : "/";
            int mark = target.IndexOf('?');
            string path = mark < 0 ? target : target.Substring(0, mark);
            Dictionary<string, string> query = new Dictionary<string, string>();
            if (mark >= 0)
                foreach (string pair in target.Substring(mark + 1).Split('&'))
                {
                    string[] kv = pair.Split('=', 2);
                    query[Uri.UnescapeDataString(kv[0])] = kv.Length > 1 ? Uri.UnescapeDataString(kv[1].Replace('+', ' ')) : "";
                }

            byte[] body;
            string status = "200 OK", type = "application/json";
            switch (path)
            {
                case "/gamedata/printerGameResultREST/index":
                case "/calsara/printerGameResultREST/index":
                    body = Json(Tickets(query, query.GetValueOrDefault("game") ?? query.GetValueOrDefault("gameName")).Select(TicketJson));
                    break;
                case "/gamedata/printerGameResultREST/listTodayGames":
                    body = Json(Results(query));
                    break;
                case "/calsara/gameHistoryREST/playerGames":
                case "/calsara/printerGameResultREST/playerGames":
                    // the sales report: [the player's tickets of every game in the days, other sales (none here)]
                    body = Json(new object[] { Tickets(query, null).Where(t => !t.cancelled).Select(ReportJson), new object[0] });
                    break;
                default:
                    if (path.StartsWith("/download/") && path.EndsWith(".apk"))
                    {
                        body = Encoding.ASCII.GetBytes("PK stand-in package " + path);
                        type = "application/vnd.android.package-archive";
                    }
                    else
                    {
                        body = Encoding.ASCII.GetBytes("not found");
                        status = "404 Not Found";
                        type = "text/plain";
                    }
                    break;
            }
            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: " + type + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(head, 0, head.Length);
            stream.Write(body, 0, body.Length);
        }

        static byte[] Json(object value) => JsonSerializer.SerializeToUtf8Bytes(value);

        // the user's tickets of the room (any when null) in the days fromDate..toDate (epoch ms of midnights; today when absent)
        List<Ticket> Tickets(Dictionary<string, string> query, string game)
        {
            string user = query.GetValueOrDefault("username");
            (long from, long to) = Days(query);
            return server.tickets.FindAll(t => t.user == user && (game == null || t.game == game)
                                               && GameServer.DayMs(t.time) >= from && GameServer.DayMs(t.time) <= to);
        }

        // the room's results in the days asked (today when absent), newest first
        IEnumerable<object> Results(Dictionary<string, string> query)
        {
            string game = query.GetValueOrDefault("game") ?? query.GetValueOrDefault("gameName");
            (long from, long to) = Days(query);
            return server.results.Where(r => r.game == game && GameServer.DayMs(r.time) >= from && GameServer.DayMs(r.time) <= to)
                                 .Reverse()
                                 .Select(r => (object)new Dictionary<string, object> { ["gameId"] = (int)r.drawId, ["luckyNo"] = r.result, ["bonusSpinVal"] = 1, ["spinTime"] = Time(r.time) });
        }

        (long, long) Days(Dictionary<string, string> query)
        {
            long today = GameServer.DayMs(server.Now);
            long from = long.TryParse(query.GetValueOrDefault("fromDate"), out long f) ? f : today;
            long to = long.TryParse(query.GetValueOrDefault("toDate"), out long t) ? t : today;
            return (from, to);
        }

        static string Time(DateTime time) => time.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);

        // a ticket as InfoPanel.loadData reads it: int counts, stokezPoints a double, the draw's result ("" before it)
        Dictionary<string, object> TicketJson(Ticket t)
        {
            Result result = server.results.Find(r => r.game == t.game && r.drawId == t.drawId);
            GameRoom room = server.rooms.Find(r => r.name == t.game);
            return new Dictionary<string, object>
            {
                ["ticketId"] = (int)t.id,
                ["playedChips"] = (int)t.play,
                ["winChips"] = (int)t.win,
                ["claimed"] = t.claimed,
                ["gameId"] = (int)t.drawId,
                ["stokezPoints"] = 0.0,
                ["luckyNo"] = result?.result ?? "",
                ["bonusSpinVal"] = 1,
                ["spinTime"] = Time(result?.time ?? room.drawTime),
                ["ticketTime"] = Time(t.time),
                ["cancelled"] = t.cancelled,
                ["bets"] = t.bets.Where(b => b.groupId == null).Select(b => new Dictionary<string, object>
                    { ["seatNo"] = b.seats[0], ["chips"] = b.stake, ["prize"] = result == null ? 0 : room.Win(b, result.result) }),
                ["groupBets"] = t.bets.Where(b => b.groupId != null).Select(b => new Dictionary<string, object>
                    { ["group"] = b.groupId, ["seatNo"] = string.Join(",", b.seats), ["chips"] = b.stake, ["prize"] = (double)(result == null ? 0 : room.Win(b, result.result)) }),
            };
        }

        // Report's game names (their game id marks: TC, DC, SW, LW)
        static readonly Dictionary<string, string> gameNames = new Dictionary<string, string>
        {
            ["TC1"] = "Play Smart", ["DC1"] = "Double Chance", ["STW1"] = "Spin2win", ["STW2"] = "Spin2win", ["LC12_1"] = "Lucky Win",
            ["JJ1"] = "Joker", ["RT1"] = "Roulette", ["RT2"] = "Roulette", ["RT3"] = "Roulette",
        };

        // a ticket as Report.loadData reads it: InfoPanel's keys and the game's name, the device and the agent
        Dictionary<string, object> ReportJson(Ticket t)
        {
            Dictionary<string, object> json = TicketJson(t);
            json["gameName"] = gameNames.GetValueOrDefault(t.game, t.game);
            json["deviceType"] = "PRINTER";
            json["agent"] = "";
            return json;
        }
    }
}
