/*
 * Login reply: settings text and the token C2Client keeps for later calls.
 */
namespace MiroZa.C2
{
    public class LoginResponse
    {
        public string settings { get; set; }
        public JWT token { get; set; }
    }
}
