/*
 * Lazily builds and caches the client assembly's full name by replacing this assembly's simple
 * name with "ServerMaskClient", keeping its version, culture and key token.
 */
using System;
using System.Reflection;
namespace ServerMaskServer
{
	
	internal static class AssemblyRef
	{
		private static string client;

		internal static string Client 
		{
			get 
			{
				if ( client == null )
				{
					AssemblyName name = typeof(AssemblyRef).Assembly.GetName();
					
					client = name.FullName.Replace(name.Name,"ServerMaskClient");
				}
				return client;
			}
		}
	}
}
