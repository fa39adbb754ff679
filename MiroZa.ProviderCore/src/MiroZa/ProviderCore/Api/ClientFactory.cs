/*
 * Builds the version 3.0 client for the given mode, live by default.
 */
namespace MiroZa.ProviderCore.Api
{
	public static class ClientFactory
    {
		public static INTCAClient GetClient(ApiMode apiMode = ApiMode.Live)
		{
			return new NTCAClient_3_0(apiMode);
		}
	}
}
