/*
 * Client variant that targets the v3 path and, in test mode, a configurable service address.
 */
using System;
using Nav.Gov.Hu.OSA;

namespace MiroZa.ProviderCore.Api
{
	public class NTCAClient_3_0 : NTCAClient_2_0
	{
		/// <summary>
		/// Hides the base property; the base's parameterless constructor runs first, so only this
		/// setter assigns BaseUri.
		/// </summary>
		public new ApiMode ApiMode
		{
			get
			{
				return _apiMode;
			}
			private set
			{
				_apiMode = value;
				// In test mode, the configured address is joined to the path by plain
				// concatenation, so it must end with a slash.
				BaseUri = new UriBuilder
				{
					Scheme = "https",
					Host = value == ApiMode.Test ?
						"api-test.onlineszamla.nav.gov.hu" :
						"api.onlineszamla.nav.gov.hu",
					Path = "invoiceService/v3/",
				}.Uri;
				// Test mode goes to the configured test address, by default the host above.
				if (value == ApiMode.Test)
					BaseUri = new Uri(Properties.Settings.Default.TestServiceAddress + "invoiceService/v3/");
			}
		}

		public NTCAClient_3_0(ApiMode apiMode)
		{
			this.ApiMode = apiMode;
		}
	}
}
