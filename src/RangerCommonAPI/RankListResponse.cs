/*
 * The answer to Rank/List: the ranked entries, and the asking user's own rank, the share of
 * players they are ahead of, and their rank value.
 */
using System.Collections.Generic;

namespace RangerCommonAPI.Communication.Response
{
    public class RankListResponse
    {
        public List<RankListItem> List { get; set; }
        public int CurrentRank { get; set; }
        public string RankRate { get; set; }
        public int RankValue { get; set; }
    }
}
