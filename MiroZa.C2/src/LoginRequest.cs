/*
 * Login body; a (username, password) tuple converts to it with software left null, so
 * C2Client.Login fills in its own name.
 */
namespace MiroZa.C2
{
    public class LoginRequest
    {
        public string username { get; set; }
        public string password { get; set; }
        public string software { get; set; }

        public static implicit operator LoginRequest((string username, string password) tuple) => new LoginRequest() { username = tuple.username, password = tuple.password, software = null };
    }
}
