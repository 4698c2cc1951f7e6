/*
 * The answer to an account login (ApiManager.AccountLogin).
 */
namespace Communication
{
    public class SignInResponse : ResponseBase
    {
    }
}
