using System;
using System.Threading;

namespace Summary2AddIn
{
    internal static class ReaderWriterLockSlimExtensions
    {
        /// <summary>
        /// Enters the write lock until the result is disposed. A thread that already holds it gets
        /// a release that does nothing, so Reload can call AddProbe while it holds the lock.
        /// </summary>
        public static IDisposable AcquireWriteLock(this ReaderWriterLockSlim theLock)
        {
            if (theLock.IsWriteLockHeld)
                return new WriteLockRelease(null);
            theLock.EnterWriteLock();
            return new WriteLockRelease(theLock);
        }

        private sealed class WriteLockRelease : IDisposable
        {
            private ReaderWriterLockSlim _lock;

            public WriteLockRelease(ReaderWriterLockSlim theLock)
            {
                _lock = theLock;
            }

            public void Dispose()
            {
                _lock?.ExitWriteLock();
                _lock = null;
            }
        }
    }
}
