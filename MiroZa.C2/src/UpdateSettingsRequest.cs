/*
 * Settings text sent by UpdateSettings to users/settings.
 */
namespace MiroZa.C2
{
    public class UpdateSettingsRequest
    {
        public string settings { get; set; }
    }
}
