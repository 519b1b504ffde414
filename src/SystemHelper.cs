/*
 * Implements ISystemHelper by handing each callback and its state straight to the .NET thread
 * pool.
 */
namespace Nokia.CareSuite.PlugIns.MultiSoftwareUpdate
{
    using System.Threading;

    internal sealed class SystemHelper : ISystemHelper
    {
        #region ISystemHelper Members

        public void QueueWorkItem(WaitCallback waitCallback, object state)
        {
            ThreadPool.QueueUserWorkItem(waitCallback, state);
        }

        #endregion
    }
}
