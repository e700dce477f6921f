/*
 * Declares a loader and saver that moves a DataSet to and from storage at a write-only Path.
 */
using System.Data;

namespace Calbelia.StreamPoint.Source.Music.Core {
    public interface IRepositorySerializer {
        string Path { set; }

        DataSet DataSet { get; set; }

        void Load();

        void Save();
    }
}
