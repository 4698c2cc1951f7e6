/*
 * Reads one platoon member from a binary stream: account ID, a fixed-width UTF-16 name, and join
 * time, then reads two more strings without storing them.
 */
using System.IO;
using System.Text;

namespace DataStructure
{
    public class PlatoonMember
    {
        public int mAccountID;

        public string mName;

        public long mJoinTime;

        public void Read(BinaryReader br)
        {
            mAccountID = br.ReadInt32();
            // 34 bytes decode as 17 UTF-16 code units, and GameUtility.TrimString is applied next.
            mName = Encoding.Unicode.GetString(br.ReadBytes(34));
            mName = GameUtility.TrimString(mName);
            mJoinTime = br.ReadInt64();
            br.ReadString();
            
            NetUtility.ReadString(br, Encoding.Unicode);
        }
    }
}
