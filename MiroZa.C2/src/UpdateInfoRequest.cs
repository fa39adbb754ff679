/*
 * User fields for the users/info update; each starts null, so only the ones set carry values.
 */
namespace MiroZa.C2
{
    public class UpdateInfoRequest
    {
        public string name { get; set; } = null;
        public string username { get; set; } = null;
        public string password { get; set; } = null;
        public string password_confirm { get; set; } = null;
        public string email { get; set; } = null;
    }

}
