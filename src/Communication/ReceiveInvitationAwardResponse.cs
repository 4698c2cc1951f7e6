/*
 * The answer to Invitation/ReceiveInvitationAward: the gems granted and the number of invitations
 * they are for.
 */
namespace Communication
{
    public class ReceiveInvitationAwardResponse : ResponseBase
    {
        public int GemCount { get; set; }
        public int InvitationCount { get; set; }
    }
}
