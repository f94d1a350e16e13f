using System.Collections.Generic;

namespace Aptitude
{
    /// <summary>
    /// this class holds tooltip values of an individual popup in GameHistoryPopupText.cs 
    /// </summary>
    /// <param name="gameID">holds game value of a tooltip of a round</param>
    /// <param name="ticketID">holds ticket value of a tooltip of a round</param>
    /// <param name="multibetDict">holds bet value of a tooltip of a round</param>
    /// <param name="ticketTime">holds total value of the tooltip of a round</param>
    [System.Serializable]
    public class MultiBet
    {
        public string ticketID;
        public string gameID;
        public string ticketTime;
        public Dictionary<string, int> multibetDict = new Dictionary<string, int>();

        /// <summary>
        /// The game ID argument comes before the ticket ID, the reverse of the field order.
        /// </summary>
        public MultiBet(string gId, string tickID, Dictionary<string, int> dict, string tickTime)
        {
            gameID = gId;
            ticketID = tickID;
            // The caller's dictionary is kept as the same object, not copied, so the caller's
            // later changes show here; passing null replaces the empty default with null.
            multibetDict = dict;
            ticketTime = tickTime;
        }

    }
}
