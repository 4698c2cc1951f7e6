/*
 * The answer to User/AccountInfo: the account's saved user data (encrypted JSON) and its user
 * name.
 */
namespace Communication
{
    public class UserInformationResponse : ResponseBase
    {
        public string UserData { get; set; }
        public string UserName { get; set; }
    }
}
