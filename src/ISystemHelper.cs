/*
 * Abstracts queueing a callback with a state object onto a background thread.
 */
namespace Nokia.CareSuite.PlugIns.MultiSoftwareUpdate
{
    using System;
    using System.Threading;

    internal interface ISystemHelper
    {
        void QueueWorkItem(WaitCallback waitCallback, Object state);
    }
}
