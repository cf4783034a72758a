// Stand-in servers: where the seed data, the patch files and the game's table data are found.
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace GameServer
{
	public static class Folders
	{
		/// <summary> stubs/GameServer (the project folder, written into the assembly when it is built) </summary>
		public static string Source
		{
			get
			{
				AssemblyMetadataAttribute attribute = typeof(Folders).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>()
					.FirstOrDefault(a => a.Key == "SourceDirectory");
				return (attribute != null) ? attribute.Value : AppContext.BaseDirectory;
			}
		}

		/// <summary> Data/*.json: the account's seed </summary>
		public static string Data
		{
			get { return FromEnvironment("CREATURES_SERVER_DATA", Path.Combine(Source, "Data")); }
		}

		/// <summary> Patch/: the files served over HTTP as they lie (connectinfo, patch info, bundles) </summary>
		public static string Patch
		{
			get { return FromEnvironment("CREATURES_PATCH_DIR", Path.Combine(Source, "Patch")); }
		}

		/// <summary> the game's own tables (src/Assets/Resources/TableData) </summary>
		public static string TableData
		{
			get { return Path.GetFullPath(Path.Combine(Source, "..", "..", "src", "Assets", "Resources", "TableData")); }
		}

		static string FromEnvironment(string name, string fallback)
		{
			string value = Environment.GetEnvironmentVariable(name);
			return string.IsNullOrEmpty(value) ? fallback : value;
		}
	}
}
