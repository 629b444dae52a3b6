#define CODE_ANALYSIS

namespace Ident.Setup.Resources
{
	using System;

	public partial class Labels
	{

		public partial class ResourceNames
		{

			public ResourceNames()
			{
				ProtectionRuntime.Initialize();
			}

			static ResourceNames()
			{
				if ((IntegrityGuard.ComputeHash(Convert.ToBase64String(typeof(Labels).Assembly.GetName().GetPublicKeyToken()), "yVuCMx7M4w") != "UlCgzF5KFWlN0EPRu86/VEFGUm9WS8HVg7ZtfBWvAbE="))
				{
					do
					{
						IntegrityGuard.Stall();
					}
					while (true);
				}
			}
		}
	}
}
