// Stands in for the game room extension of SmartFoxServer 2X: one game's round (countdown, bets, draw, pay, reset) and its replies (plain).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Sfs2X.Entities.Data;

namespace StubServer
{
    /// <summary>When a ticket's win reaches the balance: at the draw; when the player claims it (TAKE, ticket claim); at the draw if the account's auto claim is on.</summary>
    public enum Payout { AtDraw, OnClaim, AutoClaim }

    /// <summary>
    /// A game room. Its round: betting for roundSeconds, the draw (`lucky`) at 0, and `reset` (the next round)
    /// resetDelay later. A bet wins stake x (possible results) / (results it covers).
    /// </summary>
    public class GameRoom
    {
        public static readonly string[] Cards = { "00", "01", "02", "03", "10", "11", "12", "13", "20", "21", "22", "23" };

        public readonly string name;
        /// <summary>Every possible result, in the game's format.</summary>
        public readonly string[] outcomes;
        public int roundSeconds;
        /// <summary>TC, DC: a seat of n digits covers the results that end in it (else a seat covers the equal result).</summary>
        public bool suffixSeats;
        public Payout payout;
        /// <summary>S2W2, LC12: `bet_saved` carries `bet_data`.</summary>
        public bool betData;
        /// <summary>LC12: seconds the room waits for `reset` beyond the server's resetDelay (its spin panel ends about 14 s after its 0).</summary>
        public float extraResetDelay;
        public int singleBetLimit = 1000, doubleBetLimit = 1000, tripleBetLimit = 1000;
        public string rules;

        public int spinNo;
        public long drawId;
        public float secondsLeft;
        public bool drawn;
        public float sinceDraw;
        public DateTime drawTime;
        /// <summary>Results, newest first.</summary>
        public readonly List<Result> history = new List<Result>();
        /// <summary>The sessions that asked for the game (spawn), until they close it.</summary>
        public readonly List<Session> players = new List<Session>();

        public GameRoom(string name, string[] outcomes, int roundSeconds)
        {
            this.name = name;
            this.outcomes = outcomes;
            this.roundSeconds = roundSeconds;
            rules = "stake x " + outcomes.Length + " / results covered";
        }

        public static string[] Numbers(int count, int digits) => Enumerable.Range(0, count).Select(i => i.ToString("D" + digits)).ToArray();

        int Seconds => drawn ? 0 : (int)Math.Ceiling(secondsLeft);

        static string Clock(DateTime time) => time.ToString("hh:mm:ss tt", CultureInfo.InvariantCulture);

        internal void Open(GameServer server)
        {
            spinNo++;
            drawId = server.NextDrawId();
            secondsLeft = roundSeconds;
            drawn = false;
            drawTime = server.Now.AddSeconds(roundSeconds);
        }

        internal void Advance(GameServer server, float seconds)
        {
            if (!drawn)
            {
                secondsLeft -= seconds;
                if (secondsLeft <= 0) Draw(server);
                return;
            }
            sinceDraw += seconds;
            if (sinceDraw < server.resetDelay + extraResetDelay) return;
            Open(server);
            SFSObject reset = new SFSObject();
            reset.PutText("next_spin", Clock(drawTime));
            reset.PutInt("spin_no", spinNo);
            reset.PutLong("game_id", drawId);
            PutLimits(reset);
            reset.PutInt("sec", Seconds);
            reset.PutText("rules", rules);
            foreach (Session player in players.ToArray()) player.SendExtension("reset", reset);
        }

        internal void Request(GameServer server, Session session, Account account, string cmd, ISFSObject p)
        {
            switch (cmd)
            {
                case "PRINTER_SPAWN_ME":
                case "spawnMe":
                case "reconnect":
                    if (!players.Contains(session)) players.Add(session);
                    session.SendExtension(cmd == "reconnect" ? "reconnect" : "init", Init(server, session, account));
                    break;
                case "PRINTER_BET":
                case "bet":
                    PlaceBet(server, session, account, p);
                    break;
                case "current_time":
                    SFSObject time = new SFSObject();
                    time.PutInt("sec", Seconds);
                    session.SendExtension("current_time", time);
                    break;
                case "close_game":
                    players.Remove(session);
                    break;
                // "check_network_delay": the client's own answer to that message; nothing goes back
            }
        }

        SFSObject Init(GameServer server, Session session, Account account)
        {
            List<Ticket> mine = server.tickets.FindAll(t => t.user == account.name && t.game == name && !t.cancelled);
            Ticket last = mine.LastOrDefault();
            long unclaimed = mine.Where(t => t.win > 0 && !t.claimed).Sum(t => t.win);

            SFSObject init = new SFSObject();
            init.PutInt("id", session.UserId);
            init.PutInt("balance", (int)account.balance);
            init.PutInt("inPlay", (int)mine.Where(t => t.drawId == drawId).Sum(t => t.play));
            init.PutInt("sec", Seconds);
            init.PutInt("spin_no", spinNo);
            init.PutSFSArray("result", History());
            PutLimits(init);
            init.PutBool("power_spin_mode", false);
            init.PutText("next_spin", Clock(drawTime));
            init.PutBool("auto_claim", account.autoClaim);
            init.PutLong("game_id", drawId);
            init.PutBool("started", true);
            // RT and S2W: the last ticket here (its bets shown again when it is of this draw) and the wins still to take
            init.PutBool("claimed", unclaimed == 0 && (last == null || last.drawId != drawId));
            init.PutLong("un_claimed_chips", unclaimed);
            SFSArray bets = new SFSArray();
            if (last != null)
                foreach (Bet bet in last.bets)
                {
                    SFSObject b = new SFSObject();
                    if (bet.groupId == null)
                        b.PutText("seat", bet.seats[0]);
                    else
                    {
                        b.PutText("grp_id", bet.groupId);
                        b.PutText("seats", string.Join(",", bet.seats));
                    }
                    b.PutInt("chips", bet.stake);
                    bets.AddSFSObject(b);
                }
            init.PutSFSArray("bets", bets);
            init.PutLong("last_game_id", last == null ? 0 : last.drawId);
            return init;
        }

        // bets: [{seat Text, bet Int}] (S2W, S2W2, TC, DC) or [{group_id Text, seats [{seat Text}], bet Int}] (RT, JJ, LC12)
        void PlaceBet(GameServer server, Session session, Account account, ISFSObject p)
        {
            List<Bet> bets = new List<Bet>();
            foreach (ISFSObject b in p.GetSFSArray("bets"))
            {
                List<string> seats = new List<string>();
                ISFSArray group = b.GetSFSArray("seats");
                if (group == null) seats.Add(b.GetText("seat"));
                else foreach (ISFSObject seat in group) seats.Add(seat.GetText("seat"));
                if (b.GetInt("bet") > 0) bets.Add(new Bet { groupId = b.GetText("group_id"), seats = seats.ToArray(), stake = b.GetInt("bet") });
            }
            if (bets.Count == 0) return;    // RT2 sends its table at 10 seconds left even when it is empty

            long play = bets.Sum(b => (long)b.stake);
            Ticket ticket = null;
            if (!drawn && play <= account.balance)
            {
                account.balance -= play;
                ticket = new Ticket { id = server.NextTicketId(), user = account.name, game = name, drawId = drawId, bets = bets, play = play, time = server.Now };
                server.tickets.Add(ticket);
            }
            SFSObject saved = new SFSObject();
            saved.PutLong("ticket_id", ticket == null ? 0 : ticket.id);
            saved.PutText("next_spin", Clock(drawTime));
            saved.PutLong("balance", account.balance);
            if (betData && ticket != null)
            {
                SFSObject data = new SFSObject();
                data.PutInt("game_id", (int)drawId);
                data.PutLong("ticket_id", ticket.id);
                data.PutText("next_spin", Clock(drawTime));
                data.PutText("ticket_time", Clock(ticket.time));
                SFSArray seats = new SFSArray();
                foreach (Bet bet in bets)
                {
                    SFSObject seat = new SFSObject();
                    seat.PutText("seat", string.Join(",", bet.seats));
                    seat.PutFloat("chips", bet.stake);
                    seats.AddSFSObject(seat);
                }
                data.PutSFSArray("seats", seats);
                saved.PutSFSObject("bet_data", data);
            }
            session.SendExtension("bet_saved", saved);
        }

        void Draw(GameServer server)
        {
            drawn = true;
            sinceDraw = 0;
            string lucky = outcomes[server.random.Next(outcomes.Length)];
            Result result = new Result { game = name, drawId = drawId, result = lucky, time = server.Now };
            server.results.Add(result);
            history.Insert(0, result);
            if (history.Count > server.historyLength) history.RemoveRange(server.historyLength, history.Count - server.historyLength);

            List<Ticket> draw = server.tickets.FindAll(t => t.game == name && t.drawId == drawId && !t.cancelled);
            foreach (Ticket ticket in draw)
            {
                ticket.win = ticket.bets.Sum(b => (long)Win(b, lucky));
                Account owner = server.AccountOf(ticket.user);
                if (ticket.win > 0 && (payout == Payout.AtDraw || payout == Payout.AutoClaim && owner.autoClaim)) GameServer.Claim(owner, ticket);
            }

            foreach (Session player in players.ToArray())
            {
                Account account = server.AccountOf(player.UserName);
                List<Ticket> mine = draw.FindAll(t => t.user == account.name);
                int[] wins = new int[4];    // by section: 1 single, 2 double, 3 triple
                foreach (Ticket ticket in mine)
                    foreach (Bet bet in ticket.bets) wins[suffixSeats ? bet.seats[0].Length : 1] += Win(bet, lucky);
                SFSObject reply = new SFSObject();
                reply.PutInt("psv", 1);
                reply.PutInt("balance", (int)account.balance);
                reply.PutSFSArray("lucky_nos", History());
                reply.PutInt("gid", (int)drawId);
                reply.PutInt("win", (int)mine.Sum(t => t.win));
                reply.PutInt("bet", (int)mine.Sum(t => t.play));
                reply.PutText("tc", lucky);
                reply.PutText("lucky_no", lucky);
                reply.PutInt("single_win", wins[1]);
                reply.PutInt("double_win", wins[2]);
                reply.PutInt("triple_win", wins[3]);
                player.SendExtension("lucky", reply);
            }
        }

        bool Covers(Bet bet, string result) => bet.seats.Any(s => suffixSeats ? result.EndsWith(s, StringComparison.Ordinal) : result == s);

        internal int Win(Bet bet, string result)
        {
            if (!Covers(bet, result)) return 0;
            return (int)((long)bet.stake * outcomes.Length / outcomes.Count(o => Covers(bet, o)));
        }

        SFSArray History()
        {
            SFSArray list = new SFSArray();
            foreach (Result result in history)
            {
                SFSObject item = new SFSObject();
                item.PutText("lucky_no", result.result);
                item.PutInt("bonus", 1);
                item.PutText("time", Clock(result.time));
                list.AddSFSObject(item);
            }
            return list;
        }

        void PutLimits(ISFSObject o)
        {
            o.PutInt("single_bet_limit", singleBetLimit);
            o.PutInt("double_bet_limit", doubleBetLimit);
            o.PutInt("triple_bet_limit", tripleBetLimit);
        }
    }
}
