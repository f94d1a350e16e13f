// Player-facing messages shown in the status line and the alert dialog.
public static class Constants
{
    /// <summary>
    /// Being const, each text is copied at compile time into every place that uses it. The betting
    /// prompts and refusals follow; the 10 in MIN_ALLOW_BET_10 is part of the text, so it does not
    /// change with any minimum set elsewhere.
    /// </summary>
    public const string PLACE_YOUR_CHIPS = "Place your chips";
    public const string NO_MORE_PLAY = "No more play";
    public const string YOUR_MIN_BET = "Place your bet, minimum bet applies";
    public const string PLEASE_YOUR_MIN_BET = "Please place your bet, minimum bet applies";
    public const string MIN_ALLOW_BET_10 = "Minimum bet allowed is 10";
    public const string BET_TIME = "Bet time, place your chips";
    public const string LAST_CHANCE = "Last chance to place your chips";
    public const string NOT_ENOUGH_POINTS = "Not enough points";
    public const string MAX_LIMIT_REACHED = "Maximum bet limit reached";

    /// <summary>
    /// Round-start and win messages: REAL_GAME and NOW_GAME_START say bets are in play, while
    /// FOR_AMUSE_ONLY says none are placed and DEMO_GAME_BETOK points the player to the next game.
    /// </summary>
    public const string REAL_GAME = "Real game: your bets are in play";
    public const string FOR_AMUSE_ONLY = "For amusement only: no bets placed";
    public const string NOW_GAME_START = "Game started: your bets are in play";
    public const string DEMO_GAME_BETOK = "Demo game: place your bets for the next game";
    public const string YOU_WIN = "You win";
    public const string CONG_YOU_WIN = "Congratulations, you win";
    public const string TAKE_WIN_AMOUNT = "Press Take to collect your win";
    public const string GAME_OVER_PREV_BET = "Game over, repeat your previous bet or place new chips";
    public const string TAKE_FAILED = "Take failed, please try again";
    public const string ALL_TICKETS_CLAIMED = "All tickets claimed";

    /// <summary>
    /// Ticket results; TICKET_SAVED ends with a space so that the id can be appended straight after
    /// it.
    /// </summary>
    public const string BET_ACCEPTED = "Bet accepted";
    public const string TICKET_SAVED = "Ticket saved, ticket no. "; // followed by the ticket id
    public const string TICKET_SAVED_FAILED = "Ticket could not be saved";
    public const string TICKET_CLAIMED = "Ticket claimed";
    public const string INVALID_CLAIM = "Invalid claim";
    public const string NO_RESULT = "No result yet for this ticket";
    public const string LAST_SPIN_CANT_CLAIM = "Tickets of the current spin can't be claimed yet";
    public const string TICKET_CANCELED = "Ticket cancelled";
    public const string TICKET_CANCEL_FAILED = "Ticket could not be cancelled";

    /// <summary>
    /// Password-change results: PASSWORD_CHANGED_INVALID is about the current password, and
    /// PASSWORD_CHANGED_CONF_INVALID is about the new one not matching its confirmation.
    /// </summary>
    public const string PASSWORD_CHANGED_MSG = "Password changed";
    public const string PASSWORD_CHANGED_INVALID = "Current password is wrong";
    public const string PASSWORD_CHANGED_EMPTY = "Please fill in all password fields";
    public const string PASSWORD_CHANGED_CONF_INVALID = "New password and confirmation do not match";
}
