using System;
using System.Diagnostics;
using System.Reflection;

/// <summary>
/// Contains constants that are referenced throughout the assembly.
/// </summary>
internal static class GlobalConstants
{
	public const string OfficeCopyright = "© 2005-2018 GalleVan Informatics, Inc.  All rights reserved.";
	public const string OfficeVersionMajorString = "17";
	public const int    OfficeVersionMajor       = 17;

	// The file version comes from the executing assembly.
	public static string FileVersion
	{
		get
		{
			Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
			FileVersionInfo info = FileVersionInfo.GetVersionInfo(assembly.Location);
			return info.FileVersion;
		}
	}


	// The displayed version format is: Major.Minor.Patch
	// The "Patch" is not displayed when it is zero.
	public static string FileVersionForDisplay
	{
		get
		{
			
			string[] tokens = FileVersion.Split('.');
			// Stays null only when FileVersion is null or empty is not handled here; Split always
			// yields at least one token.
			string displayVersion = null;
			if (tokens.Length > 0)
			{
				displayVersion = tokens[0];
				if (tokens.Length > 1)
				{
					displayVersion = displayVersion + "." + tokens[1];
					if (tokens.Length > 2)
					{
						if (tokens[2] != "0")
						{
							displayVersion = displayVersion + "." + tokens[2];
						}
					}
				}
			}
			
			return displayVersion;
		}
	}
}
