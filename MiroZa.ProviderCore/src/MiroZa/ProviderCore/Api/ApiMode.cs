namespace MiroZa.ProviderCore.Api
{
	public enum ApiMode
	{
		Live,
		Test,
		// The UI's name for the live service.
		Productive = Live
	}
}
