using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    // Helpers for the tests: a timer that runs inside the modal loop hands the open form or message
    // box to an action, which closes it, so no test waits on a window.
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
            };
            t.Start();
            return t;
        }

        // The text of a message box (Mono keeps it in a field), or the form's title.
        public static string Tekst(Form f)
        {
            FieldInfo pole = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return pole != null ? (string)pole.GetValue(f) : f.Text;
        }
    }
}
