/*
 * The answer to a phone or visitor login: the account's user id and its saved user data
 * (encrypted JSON, empty for a new account).
 */
namespace Communication
{
    public class PhoneRegisterAndLoginResponse : ResponseBase
    {
        public int UserId { get; set; }
        public string UserData { get; set; }
    }
}
