// Stand-in for the Crestron processor's Crestron.SimplSharp: the timer and the locks that MatroxCIP and the
// compiled S+ modules use, handed on to System.Threading.
using System.Threading;

namespace Crestron.SimplSharp
{
    public class CTimer
    {
        private readonly Timer timer;

        public CTimer(TimerCallback callback, object userObject, long dueTime, long repeatPeriod)
        {
            timer = new Timer(callback, userObject, dueTime, repeatPeriod);
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }

    public class CCriticalSection
    {
        private readonly object section = new object();

        public void Enter()
        {
            Monitor.Enter(section);
        }

        public void Leave()
        {
            Monitor.Exit(section);
        }
    }

    public class CEvent
    {
        private readonly AutoResetEvent waitHandle = new AutoResetEvent(false);

        public void Close()
        {
            waitHandle.Close();
        }

        public bool Reset()
        {
            return waitHandle.Reset();
        }

        public bool Set()
        {
            return waitHandle.Set();
        }

        public bool Wait(int timeOutInMs)
        {
            return waitHandle.WaitOne(timeOutInMs);
        }
    }

    public class CMutex
    {
        private readonly Mutex mutex = new Mutex();

        public void Close()
        {
            mutex.Close();
        }

        public void ReleaseMutex()
        {
            mutex.ReleaseMutex();
        }

        public bool WaitForMutex()
        {
            return mutex.WaitOne();
        }
    }
}
