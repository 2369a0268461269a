#region Using Directives

using System;
using System.Diagnostics;
using System.Reflection;

#endregion

/// <summary>
/// Defines the <see cref="GlobalConstants" />
/// </summary>
internal static class GlobalConstants
{
    #region Constants
    /// <summary>
    /// Copyright Notice
    /// </summary>
    public const string OfficeCopyright = @"© 2005-2018 GalleVan Informatics, Inc.  All rights reserved.";

    /// <summary>
    /// The Office version of this Code Revision
    /// </summary>
    public const int OfficeVersionMajor = 17;

    /// <summary>
    /// The Office version of this Code Revision
    /// </summary>
    public const string OfficeVersionMajorString = @"17";

    #endregion

    #region Properties

    /// <summary>
    /// Gets File Version
    /// </summary>
    public static string FileVersion
    {
        get
        {
            // Get the current executing assembly
            var currentAssembly = Assembly.GetExecutingAssembly();

            // Retrieve the FileVersionInfo for the current executing assembly
            var currentFileVersion = FileVersionInfo.GetVersionInfo(currentAssembly.Location);

            return currentFileVersion.FileVersion;
        }
    }

    /// <summary>
    /// Gets the file version for display
    /// Up to the first 2 dots
    /// Example: "17.0.0.0" => "17.0"
    /// Example: "17.0.1.0" => "17.0.1"
    /// </summary>
    public static string FileVersionForDisplay
    {
        get
        {
            var items = FileVersion.Split(new[] { '.' });
            string fileVersionForDisplay = null;
            // A split always returns at least one part, so for "17" the result is just "17".
            if (items.Length != 0)
            {
                fileVersionForDisplay = items[0];
                if (items.Length > 1)
                {
                    fileVersionForDisplay = fileVersionForDisplay + "." + items[1];
                    if (items.Length > 2)
                    {
                        if(items[2] != "0")
                        {
                            fileVersionForDisplay = fileVersionForDisplay + "." + items[2];
                        }
                        
                    }
                }
            }
            return fileVersionForDisplay;
        }
    }
    #endregion
}
