/*
 * Empty request type that Logout takes; it carries no fields.
 */
namespace MiroZa.C2
{

    public class LogoutRequest
    {

    }
}
