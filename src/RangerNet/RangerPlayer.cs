/*
 * Models a friend entry and a room member. The member keeps the view list and per-user ID counter
 * used by RangerHandle, reads its identity from a binary stream, and holds a string-keyed custom
 * property table. Local setters change the table and send the change, while
 * SetMessageCustomProperities only applies changes received from others. Rank and head image are
 * stored under fixed keys in that table.
 */
using Com.ranger.writable;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace RangerNet
{
    public class RangerFriend
    {
        public string ID { get; set; }
        public string Name { get; set; }
        public string OpenId { get; set; }
        public FriendStaus FriendStaus { get; set; }
        public string HeadImgUrl { get; set; }

    }
    public class RangerPlayer
    {
        /// <summary>
        /// Holds the last view ID handed out by RangerHandle.GetNextID, so the first view gets 1.
        /// </summary>
        public int maxID = 0;
        public string ID { get; set; }
        public string NickName { get; set; }
        public int Seat { get; set; }
        public Hashtable CustomProperties = new Hashtable();
        public List<RangerView> views = new List<RangerView>();
        public long mJoinTime;
        public GameObject playerObject = null;

        /// <summary>
        /// Field order and the ID and name length limits must match what the sender writes: ID,
        /// nickname, 64-bit join time, then a 16-bit seat widened to int.
        /// </summary>
        public void Read(BinaryReader br)
        {
            ID = br.ReadUnicodeLengthString(Defines.MaxLengthID);
            NickName = br.ReadUnicodeLengthString(Defines.MaxLengthName);
            this.mJoinTime = br.ReadInt64();
            this.Seat = br.ReadInt16();
        }
        /// <summary>
        /// The local table is updated only when no expected values are given. The change is sent
        /// whenever online, so remote copies are updated in either case.
        /// </summary>
        public void SetCustomProperties(Hashtable propertiesToSet, Hashtable expectedValues = null, bool webForward = false)
        {
            if (propertiesToSet == null)
            {
                return;
            }

            Hashtable customProps = propertiesToSet.StripToStringKeys() as Hashtable;
            Hashtable expected = expectedValues.StripToStringKeys() as Hashtable;

            // 没有可选参数，更新本地缓存
            if (expected == null || expected.Count == 0)
            {
                this.CustomProperties.Merge(customProps);
                this.CustomProperties.StripKeysWithNullValues();
            }
            if (NetWorkSend.Instance != null && !RangerNetwork.OffLine)
            {
                NetWorkSend.Instance.SendOpCustomProperties(PropertiesChangedTarget.Player, customProps);
            }
       
        }
        /// <summary>
        /// Applies properties received from the network to the local table without sending
        /// anything, so a received change is not echoed back.
        /// </summary>
        public void SetMessageCustomProperities(Hashtable propertiesToSet) {
            if (propertiesToSet == null)
            {
                return;
            }

            Hashtable customProps = propertiesToSet.StripToStringKeys() as Hashtable;
          
            // 没有可选参数，更新本地缓存
       
            this.CustomProperties.Merge(customProps);
            this.CustomProperties.StripKeysWithNullValues();
         
        }

        public void SetRank()
        {
            UserData user = GlobalManager.getUserData();
            Hashtable ht = new Hashtable();
            // Add throws on a duplicate key, but the table is new here so the key is unique.
            ht.Add("PLAYER_RANK", user.Rank);
            SetCustomProperties(ht, null, false);
        }

        /// <summary>
        /// Gives 0 when the key is missing. A stored value that is not a boxed int makes the
        /// unboxing cast throw.
        /// </summary>
        public int GetRank()
        {
            int rank = 0;
            if (CustomProperties["PLAYER_RANK"] != null) {
                rank = (int)CustomProperties["PLAYER_RANK"];
            }
            return rank;
        }

        /// <summary>
        /// A null or empty URL leaves the property untouched rather than clearing it.
        /// </summary>
        public void SetHeadImage() {
            UserData user = GlobalManager.getUserData();
            if (!string.IsNullOrEmpty(user.HeadImgUrl))
            {
                Hashtable ht = new Hashtable();
                ht.Add("PLAYER_CUSTOM_HEAD_IMAGE", user.HeadImgUrl);
                SetCustomProperties(ht, null, false);
            }
        }

        public string GetHeadUrl() {
            string headUrl = "";
            if (CustomProperties["PLAYER_CUSTOM_HEAD_IMAGE"] != null)
            {
                headUrl = (string)CustomProperties["PLAYER_CUSTOM_HEAD_IMAGE"];
            }
            return headUrl;
        }
    }
}
