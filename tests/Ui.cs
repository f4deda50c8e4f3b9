using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

// WinForms under Mono is not safe across threads: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Drives the program's own modal windows: each window that shows while action runs is
    /// handed once to handler, which reads it and closes it.
    /// </summary>
    static class Ui
    {
        public static void Answer(Action action, Action<Form> handler)
        {
            var seen = new HashSet<Form>();
            EventHandler idle = (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (form.Visible && seen.Add(form))
                        handler(form);
                }
            };
            Application.Idle += idle;
            try
            {
                action();
            }
            finally
            {
                Application.Idle -= idle;
            }
        }

        /// <summary>
        /// The texts of a window's labels, as a message box shows them.
        /// </summary>
        public static string Labels(Control control)
        {
            return string.Join("\n", All(control).OfType<Label>().Select(l => l.Text).Where(t => t.Length > 0));
        }

        public static IEnumerable<Control> All(Control control)
        {
            foreach (Control child in control.Controls)
            {
                yield return child;
                foreach (Control grandChild in All(child))
                    yield return grandChild;
            }
        }

        /// <summary>
        /// The control of a window that the designer named name.
        /// </summary>
        public static T Find<T>(Control control, string name) where T : Control
        {
            return All(control).OfType<T>().Single(c => c.Name == name);
        }

        /// <summary>
        /// The button of a window that shows text.
        /// </summary>
        public static Button Button(Control control, string text)
        {
            return All(control).OfType<Button>().Single(b => b.Visible && b.Text == text);
        }
    }
}
