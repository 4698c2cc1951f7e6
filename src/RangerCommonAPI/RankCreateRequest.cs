/*
 * The request body of Rank/Create2, sent as JSON by ApiManager.Create.
 */
namespace RangerCommonAPI.Communication.Request
{
    public class RankCreateRequest
    {
    }
}
