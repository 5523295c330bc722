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
					
					string fullName = name.FullName;
					client = fullName.Replace(name.Name,"ServerMaskClient");
				}
				return client;
			}
		}
	}
}
