/*
 * Holds a player's platoon, account, name, rank and team in private fields, with the numeric ones
 * defaulting to zero.
 */
using System.IO;

namespace DataStructure
{
    public class GamePlayer
    {
        private int mPlatoonID = 0;

        private int mAccountID = 0;

        private short mPlatoonSize = 0;

        private string mName;

        private short Rank;

        private short mTeam = 0;

        public void Read(BinaryReader br)
        {
		
        }
    }
}
