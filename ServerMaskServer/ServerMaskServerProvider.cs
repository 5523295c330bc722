/*
 * Registers this server-side module with IIS Manager. It points the module at the client type
 * ServerMaskClient.ServerMaskClient in the named client assembly, names ServerMaskServerService as
 * its service, and accepts every management scope.
 */
using System;
using Microsoft.Web.Management.Server;
namespace ServerMaskServer
{
	internal class ServerMaskServerProvider : ModuleProvider
	{
		public override ModuleDefinition GetModuleDefinition(IManagementContext context) 
		{
			string clientAssembly = "ServerMaskClient, Version=1.1.0.7, Culture=neutral, PublicKeyToken=c2052bc567904453";
			
			return new ModuleDefinition(Name, "ServerMaskClient.ServerMaskClient," + clientAssembly);
		}

		public override Type ServiceType 
		{
			get { return typeof(ServerMaskServerService); }


		}

		public override bool SupportsScope(ManagementScope scope) 
		{
			return true;
		}
	}
}
