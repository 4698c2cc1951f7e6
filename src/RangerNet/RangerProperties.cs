/*
 * Stores a per-player score in the player's custom properties under the key kept in
 * PunPlayerScores. It also defines the room with its player list, custom property table and a game
 * mode read from that table. Room property setters follow the same rules as the player's: a local
 * update plus a send, or apply-only for received messages.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RangerNet
{
    public class PunPlayerScores : MonoBehaviour
    {
        public const string PlayerScoreProp = "score";
    }
    public static class ScoreExtensions
    {
        public static void SetScore(this RangerPlayer player, int newScore)
        {
            Hashtable score = new Hashtable();
            score[PunPlayerScores.PlayerScoreProp] = newScore;
            player.SetCustomProperties(score, null, false);
        }

        /// <summary>
        /// Reads the current score from the local table, so with 5 stored and 3 added it sends 8.
        /// SetCustomProperties also updates the local table, so a following AddScore starts from 8.
        /// </summary>
        public static void AddScore(this RangerPlayer player, int scoreToAddToCurrent)
        {
            int current = player.GetScore();
            current = current + scoreToAddToCurrent;

            Hashtable score = new Hashtable();
            score[PunPlayerScores.PlayerScoreProp] = current;
            player.SetCustomProperties(score, null, false);
        }

        /// <summary>
        /// Gives 0 when the key is absent; a stored value that is not a boxed int makes the cast
        /// throw.
        /// </summary>
        public static int GetScore(this RangerPlayer player)
        {
            if (player.CustomProperties[PunPlayerScores.PlayerScoreProp] != null)
            {
                return (int)player.CustomProperties[PunPlayerScores.PlayerScoreProp];
            }

            return 0;
        }

    }

    public class RangerRoom
    {
        public int ID;
        public List<RangerPlayer> playerList;
        /// <summary>
        /// Gives 0 while the list is unset, so callers need no null check.
        /// </summary>
        public int PlayerCount {
            get {
                if (playerList != null)
                {
                    return playerList.Count;
                }

                return 0;
            }
          
        }


        /// <summary>
        /// Same rules as RangerPlayer.SetCustomProperties, but the send targets the room.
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
          
                NetWorkSend.Instance.SendOpCustomProperties(PropertiesChangedTarget.Room, customProps);
            }
        
        }

        public Hashtable CustomProperties = new Hashtable();

        public void SetMessageCustomProperities(Hashtable propertiesToSet)
        {
            if (propertiesToSet == null)
            {
                return;
            }

            Hashtable customProps = propertiesToSet.StripToStringKeys() as Hashtable;

            // 没有可选参数，更新本地缓存
            
            this.CustomProperties.Merge(customProps);
            this.CustomProperties.StripKeysWithNullValues();
            
        }

        /// <summary>
        /// Returns ModeCategory.None unless the table holds a value under ROOM_CUSTOM_MODE.
        /// </summary>
        public ModeCategory GetCustomModeCategory()
        {
            ModeCategory category = ModeCategory.None;
            Hashtable ht = CustomProperties;
            if (ht != null && ht["ROOM_CUSTOM_MODE"] != null)
            {
                category = (ModeCategory)ht["ROOM_CUSTOM_MODE"];
            }
            return category;
        }
    }
}
