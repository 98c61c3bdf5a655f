using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Talrenix.Cfm.Library;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ForceView.Tests
{
    /// <summary>
    /// Runs ForceView's own start (Program.Main) on an STA thread, as the program does, and lets a
    /// test wait for a state of its windows and act on them on that thread.
    /// </summary>
    public static class Ui
    {
        private static Thread _thread;

        /// <summary>Starts Program.Main once and waits until the main window is shown.</summary>
        public static MainForm Start(params string[] args)
        {
            if (_thread == null)
            {
                TestSetup.ConfigurationDir();
                // Registry files saved by tests without windows would be devices at the program's start;
                // it starts with its one default device.
                foreach (int id in CfmRegistry.GetDeviceIds())
                    File.Delete(CfmRegistry.DirPath + id + ".config");
                // Mono's file dialogs open in the desktop folder when they have no folder, or the one they
                // used last is gone.
                Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
                _thread = new Thread(() => Program.Main(args));
                _thread.SetApartmentState(ApartmentState.STA);
                _thread.IsBackground = true;
                _thread.Start();
                // Mono cannot finalize open windows when the test domain unloads, so the program closes first.
                AppDomain.CurrentDomain.DomainUnload += (s, e) =>
                {
                    Form main = Program.MdiParent;
                    if (main != null && main.IsHandleCreated)
                        main.Invoke((Action)main.Close);
                    _thread.Join(10000);
                };
            }
            WaitFor(() => Program.MdiParent != null && Program.MdiParent.IsHandleCreated && Program.MdiParent.Visible);
            return Program.MdiParent;
        }

        /// <summary>Runs the action on the program's UI thread.</summary>
        public static T Run<T>(Func<T> action)
        {
            return (T)Program.MdiParent.Invoke(action);
        }

        public static void Run(Action action)
        {
            Program.MdiParent.Invoke(action);
        }

        /// <summary>Waits up to the timeout for the condition, which is tested on the UI thread once the main window exists.</summary>
        public static void WaitFor(Func<bool> condition, int timeoutMs = 20000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (DateTime.Now < end)
            {
                Form main = Program.MdiParent;
                bool ok = main != null && main.IsHandleCreated ? (bool)main.Invoke(condition) : condition();
                if (ok)
                    return;
                Thread.Sleep(50);
            }
            throw new TimeoutException("The program did not reach the awaited state; open windows: " + Run(() => string.Join(", ",
                Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name + (f.Visible ? "" : " hidden") + (f.Enabled ? "" : " disabled")))));
        }

        /// <summary>Starts the action on the UI thread without waiting, e.g. a click that opens a modal dialog.</summary>
        public static void Post(Action action)
        {
            Program.MdiParent.BeginInvoke(action);
        }

        /// <summary>The one control of that name below the root.</summary>
        public static T Find<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true).Single();
        }

        /// <summary>Every control below the root, depth first.</summary>
        public static IEnumerable<Control> All(Control root)
        {
            return root.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        /// <summary>Waits for an open form of type T that the predicate accepts, and returns it.</summary>
        public static T WaitForForm<T>(Func<T, bool> predicate = null) where T : Form
        {
            T found = null;
            WaitFor(() => (found = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (predicate == null || predicate(f)))) != null);
            return found;
        }

        /// <summary>The main menu's item reached through the texts of its path (without "&amp;" and "...").</summary>
        public static ToolStripMenuItem Menu(params string[] path)
        {
            return Run(() =>
            {
                ToolStripItemCollection items = Program.MdiParent.MainMenuStrip.Items;
                ToolStripMenuItem item = null;
                foreach (string text in path)
                {
                    item = items.OfType<ToolStripMenuItem>().First(i => i.Text.Replace("&", "").TrimEnd('.') == text);
                    items = item.DropDownItems;
                }
                return item;
            });
        }

        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// Waits for a message box, presses the button named after the answer and returns its text.
        /// Mono's message box is a form of its own class, whose text is a private field.
        /// </summary>
        public static string AnswerMessage(DialogResult answer = DialogResult.OK)
        {
            Form box = WaitForForm<Form>(f => f.GetType().Name == "MessageBoxForm");
            string text = Run(() =>
            {
                string shown = (string)box.GetType().GetField("msgbox_text", Private).GetValue(box);
                box.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == answer.ToString()).PerformClick();
                return shown;
            });
            // The box closes when its modal loop next looks; until then it would be found again.
            WaitFor(() => !box.Modal);
            return text;
        }

        /// <summary>Waits for Mono's open or save file dialog, enters the path and presses its OK button.</summary>
        public static void AnswerFileDialog(string path)
        {
            Form form = WaitForForm<Form>(f => f.GetType().GetField("owner", Private)?.GetValue(f) is FileDialog);
            Run(() =>
            {
                var dialog = (FileDialog)form.GetType().GetField("owner", Private).GetValue(form);
                ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Private).GetValue(dialog)).Text = path;
                ((Button)typeof(FileDialog).GetField("openSaveButton", Private).GetValue(dialog)).PerformClick();
            });
        }

        /// <summary>Export to CSV of the configuration dialog into a temporary file; returns its lines.</summary>
        public static string[] ExportCsv(SettingsForm form)
        {
            string csv = Path.Combine(Path.GetTempPath(), "fv-" + Guid.NewGuid().ToString("N") + ".csv");
            Post(() => ((ToolStripItem)typeof(SettingsForm).GetField("_tsExportCsv", Private).GetValue(form)).PerformClick());
            AnswerFileDialog(csv);
            AnswerMessage();
            string[] lines = File.ReadAllLines(csv);
            File.Delete(csv);
            return lines;
        }
    }
}
