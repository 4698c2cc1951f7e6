/*
 * The answer to the promotion list call (ApiManager.GetPromotionList).
 */
namespace Communication
{
    public class GetPromotionListResponse : ResponseBase
    {
    }
}
