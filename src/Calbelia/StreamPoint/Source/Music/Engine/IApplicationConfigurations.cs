namespace Calbelia.StreamPoint.Source.Music.Engine
{
    // The configuration of each music application, as its Xml<Id>ApplicationConfiguration reads
    // it from Music.xml; none adds a setting to IApplicationConfiguration.

    public interface IDirectXApplicationConfiguration : IApplicationConfiguration
    {
    }

    public interface IFileSystemApplicationConfiguration : IApplicationConfiguration
    {
    }

    public interface IWMPApplicationConfiguration : IApplicationConfiguration
    {
    }

    public interface IiTunesApplicationConfiguration : IApplicationConfiguration
    {
    }

    public interface IMusicMatchApplicationConfiguration : IApplicationConfiguration
    {
    }
}
