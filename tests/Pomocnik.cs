using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    // Helpers for the tests: a modal form or message box is handed to an action and closed by a
    // timer that runs inside its modal loop, so no test waits on a window.
    public static class Pomocnik
    {
        public static Timer ZamknijGdyOtwarte(Func<Form, bool> czyTo, Action<Form> akcja)
        {
            Timer t = new Timer();
            t.Interval = 50;
            t.Tick += delegate
            {
                Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Visible && czyTo(x));
                if (f == null)
                    return;
                t.Stop();
                akcja(f);
                f.Close();
            };
            t.Start();
            return t;
        }
    }
}
