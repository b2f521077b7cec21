using System;
using System.Threading;
using Timer = System.Windows.Forms.Timer;
using System.Windows.Forms;

namespace Security.Tests
{
    /// <summary>Test helpers: a fresh AppDomain (whose handshakes nobody answered yet), a pumped
    /// wait, steps done while a modal form is open, and the answer to a message box.</summary>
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

        /// <summary>Does step i after (i + 1) * 800 ms on the message loop; the count of steps begun
        /// is in the array. Each step has a timer of its own, since Mono does not tick a timer again
        /// while its handler waits on a message box.</summary>
        public static int[] Schedule(params Action[] steps)
        {
            int[] done = new int[1];
            for (int i = 0; i < steps.Length; i++)
            {
                Action step = steps[i];
                Timer timer = new Timer();
                timer.Interval = 800 * (i + 1);
                timer.Tick += (sender, e) => { timer.Dispose(); done[0]++; step(); };
                timer.Start();
            }
            return done;
        }

        /// <summary>Mono lists no message box in OpenForms: this filter finds it through the messages
        /// that reach it.</summary>
        public class BoxFinder : IMessageFilter
        {
            public Form Box;
            public bool PreFilterMessage(ref Message m)
            {
                Control control = Control.FromHandle(m.HWnd);
                Form form = control as Form ?? control?.FindForm();
                if (form != null && form.GetType().Name == "MessageBoxForm") Box = form;
                return false;
            }
        }

        /// <summary>Answers OK (or the answer given) to the message box that the finder saw, and
        /// returns its caption.</summary>
        public static string Confirm(BoxFinder finder, DialogResult answer = DialogResult.OK)
        {
            Xunit.Assert.NotNull(finder.Box);
            string text = finder.Box.Text;
            finder.Box.DialogResult = answer;
            finder.Box = null;
            return text;
        }
    }
}
