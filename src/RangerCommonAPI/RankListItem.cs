/*
 * One entry of a rank list: the user's name and rank value.
 */
namespace RangerCommonAPI.Communication.Response
{
    public class RankListItem
    {
        public string UserName { get; set; }
        public int RankValue { get; set; }
    }
}
