/*
 * The answer to User/SendVerificationCode.
 */
namespace Communication
{
    public class VerificationResponse : ResponseBase
    {
    }
}
