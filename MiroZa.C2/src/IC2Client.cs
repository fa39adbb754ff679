/*
 * Operations the service client offers: login and logout, token checks, user info and settings
 * updates, version lookup and update download.
 */
using System.Threading.Tasks;

namespace MiroZa.C2
{
    public interface IC2Client
    {
        Task<LoginResponse> Login(LoginRequest request, IValidator validator = null);
        Task Logout(LogoutRequest request);
        Task ValidateToken(TokenValidationRequest request);
        Task UpdateInfo(UpdateInfoRequest request);
        Task UpdateSettings(UpdateSettingsRequest request);
        Task<VersionResponse> GetLatestVersion(VersionRequest request);
        Task<bool> IsUpToDate(IsUpToDateRequest request);
        Task<UpdateDownloader> Update(UpdateRequest request);
    }
}
