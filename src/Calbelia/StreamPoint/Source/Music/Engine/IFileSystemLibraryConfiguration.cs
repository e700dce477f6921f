/*
 * Library configuration for a folder-based library. The folder and music-file configuration
 * collections are get-only references, while IncludeSubfolders can be set directly.
 */
using Calbelia.StreamPoint.Source.Music.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
    public interface IFileSystemLibraryConfiguration: ILibraryConfiguration
    {
        IFolderConfigurationCollection FolderConfigurations
        {
            get;
        }
        bool IncludeSubfolders
        {
            get;
            set;
        }
        IMusicFileConfigurationCollection MusicFileConfigurations
        {
            get;
        }
    }
}
