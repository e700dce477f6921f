/*
 * Audio output collection contract: add outputs, remove or find them by string id as IAudioOutput,
 * and reach the underlying ICollection.
 */
namespace Calbelia.StreamPoint.Source.Engine
{
    using System.Collections;
    using Calbelia.StreamPoint.Device.Core;
    using Calbelia.StreamPoint.Source.Core;

    public interface IAudioOutputCollection : Calbelia.StreamPoint.Base.IItemCollection, IEnumerable, ICancelable 
    {
        ICollection Collection
        {
            get;
        }

        void Add(IAudioOutput audioOutput);
        new IAudioOutput Remove(string id);
        new IAudioOutput Find(string id);
    }
}
