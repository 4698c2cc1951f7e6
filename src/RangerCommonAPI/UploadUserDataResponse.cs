/*
 * The answer to User/UploadUserData.
 */
namespace RangerCommonAPI.Communication.Response
{
    public class UploadUserDataResponse
    {
    }
}
