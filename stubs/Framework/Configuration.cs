// Stand-in for the maker's configuration library (Sage.Configuration.LibraryManager).
using System;
using System.Configuration;
using System.IO;

namespace Sage.Configuration
{
	public static class LibraryManager
	{
		/// <summary>
		/// Root of the program's shared configuration (the config/ folder): the running program's
		/// appSetting or environment variable SharedConfigLocation, else the config folder beside it.
		/// </summary>
		public static string SharedConfigLocation
		{
			get
			{
				string location = ConfigurationManager.AppSettings["SharedConfigLocation"];
				if (string.IsNullOrEmpty(location))
				{
					location = Environment.GetEnvironmentVariable("SharedConfigLocation");
				}
				if (string.IsNullOrEmpty(location))
				{
					location = "config";
				}
				return Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, location));
			}
		}
	}
}
