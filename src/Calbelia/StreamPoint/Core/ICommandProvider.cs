/*
 * Exposes a command manager from a disposable provider object.
 */
using System;
using Calbelia.Core;
using Calbelia.StreamPoint.Base;

namespace Calbelia.StreamPoint.Core
{
    public interface ICommandProvider : IDisposable
    {
        ICommandManager CommandManager { get; }
    }
}
