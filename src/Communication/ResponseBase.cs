/*
 * The common answer of the account API: whether the call succeeded and, if not, the error
 * message. LitJson fills the properties by their JSON key names.
 */
namespace Communication
{
    public class ResponseBase
    {
        public bool Result { get; set; }
        public string ErrorMsg { get; set; }
    }
}
