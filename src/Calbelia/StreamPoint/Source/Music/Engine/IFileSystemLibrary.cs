/*
 * Folder-backed music library with settable repositories, subfolder inclusion and supported file
 * types. It parallels the file-system library configuration, which holds configuration collections
 * for the same three settings.
 */
using System;
using Calbelia.StreamPoint.Source.Music.Core;
using Calbelia.StreamPoint.Source.Music.Applications.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
    public interface IFileSystemLibrary : IMusicLibrary, IDisposable
    {
        IFolderCollection Repositories
        {
            get;
            set;
        }
        bool IncludeSubfolders
        {
            get;
            set;
        }
        IMusicFileCollection SupportedFiles
        {
            get;
            set;
        }
    }
}
