/*
 * The answer to Notice/List (ApiManager.BulletinBoard).
 */
namespace RangerCommonAPI.Communication.Response
{
    public class NoticeListResponse
    {
    }
}
