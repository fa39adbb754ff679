/*
 * Empty body that ValidateToken posts; the token travels in the authorization header set at login.
 */
namespace MiroZa.C2
{

    public class TokenValidationRequest
    {
    }
}
