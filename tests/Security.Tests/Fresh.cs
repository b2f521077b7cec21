using System;
using System.Threading;
using System.Windows.Forms;

namespace Security.Tests
{
    /// <summary>Test helpers: a fresh AppDomain (whose handshakes nobody answered yet) and a pumped wait.</summary>
    static class Fresh
    {
        public static object InNewDomain(CrossAppDomainDelegate job)
        {
            AppDomain domain = AppDomain.CreateDomain("fresh", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.DoCallBack(job);
                return domain.GetData("result");
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        /// <summary>Runs the message loop until the condition holds or the time is up.</summary>
        public static bool PumpUntil(Func<bool> condition, int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!condition())
            {
                if (DateTime.Now > end) return false;
                Application.DoEvents();
                Thread.Sleep(5);
            }
            return true;
        }
    }
}
