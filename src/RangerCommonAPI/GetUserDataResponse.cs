/*
 * The answer to User/GetUserData.
 */
namespace RangerCommonAPI.Communication.Response
{
    public class GetUserDataResponse
    {
    }
}
