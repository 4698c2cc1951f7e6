/*
 * The answer to Rank/Create2: whether it succeeded and the user id it gives.
 */
namespace RangerCommonAPI.Communication.Response
{
    public class RankCreateResponse
    {
        public bool Result { get; set; }
        public int UserId { get; set; }
    }
}
