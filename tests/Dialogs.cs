using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace DVRMSToolbox.Tests
{
    /// <summary>
    /// Handles the dialogs the code under test opens: while a modal loop runs on this thread, a
    /// timer hands the first open form of an awaited type to its handler, once; closes each
    /// message box (keeping its text in Messages); gives Mono's file dialogs FileName and accepts
    /// them; and hands other modal dialogs to OnDialog. A handler's failure closes its dialog and
    /// is thrown again at the end.
    /// </summary>
    internal sealed class Dialogs : IDisposable
    {
        public string FileName;
        public Action<Form> OnDialog;

        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        private readonly List<KeyValuePair<Type, Action<Form>>> awaited = new List<KeyValuePair<Type, Action<Form>>>();
        private readonly List<Exception> errors = new List<Exception>();
        private readonly HashSet<Form> answered = new HashSet<Form>();

        public Dialogs()
        {
            timer.Interval = 50;
            timer.Tick += Tick;
            timer.Start();
        }

        public List<string> Messages { get; } = new List<string>();

        public void On<T>(Action<T> handle) where T : Form
        {
            awaited.Add(new KeyValuePair<Type, Action<Form>>(typeof(T), f => handle((T)f)));
        }

        private void Tick(object sender, EventArgs e)
        {
            // A dialog form can be shown again (Mono keeps one per file dialog).
            answered.RemoveWhere(f => !f.Visible);
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToArray())
            {
                int index = awaited.FindIndex(a => a.Key == form.GetType());
                if (index >= 0)
                {
                    Action<Form> handle = awaited[index].Value;
                    awaited.RemoveAt(index);
                    // Posted, so that a dialog the handler opens finds the timer free to tick.
                    form.BeginInvoke(new Action(() =>
                    {
                        try
                        {
                            handle(form);
                        }
                        catch (Exception ex)
                        {
                            errors.Add(ex);
                            form.Close();
                        }
                    }));
                    continue;
                }
                if (!form.Modal || !answered.Add(form))
                {
                    continue;
                }
                string type = form.GetType().Name;
                if (type == "MessageBoxForm")
                {
                    Messages.Add((string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
                    form.Close();
                }
                else if (type == "DialogForm")
                {
                    // Mono's file dialog: the editable combo takes the name, then Open/Save.
                    All(form).OfType<ComboBox>().First(c => c.DropDownStyle != ComboBoxStyle.DropDownList && c.GetType() == typeof(ComboBox)).Text = FileName;
                    All(form).OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
                }
                else if (OnDialog != null)
                {
                    OnDialog(form);
                }
            }
        }

        private static IEnumerable<Control> All(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in All(child))
                {
                    yield return grandChild;
                }
            }
        }

        public void Dispose()
        {
            timer.Dispose();
            if (errors.Count > 0)
            {
                throw new Exception("A dialog handler failed", errors[0]);
            }
            Assert.Empty(awaited);
        }
    }
}
