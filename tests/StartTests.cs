using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using Talrenix.Cfm.Library;
using Talrenix.Utilities;
using Xunit;

namespace ForceView.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowOpensAfterTheSplashWithADeviceWindow()
        {
            MainForm main = Ui.Start();

            Assert.True(Ui.Run(() => main.IsMdiContainer));
            Ui.WaitFor(() => !Application.OpenForms.OfType<SplashForm>().Any());
            // The window list is read on the UI thread, because Application.OpenForms belongs to
            // that thread.
            Assert.Contains(main, Ui.Run(() => Application.OpenForms.Cast<Form>().ToArray()));
            Assert.NotEmpty(Ui.Run(() => main.MdiChildren.OfType<DeviceForm>().ToArray()));
        }

        /// <summary>
        /// A second start, in its own process from a copy of the program's folder, connects the
        /// device saved as connected and keeps running.
        /// </summary>
        [Fact]
        public void ASavedConnectionIsMadeAgainAtTheNextStart()
        {
            string bin = Path.GetDirectoryName(new Uri(typeof(Program).Assembly.CodeBase).LocalPath);
            string dir = Path.Combine(Path.GetTempPath(), "fv-" + Guid.NewGuid().ToString("N"));
            // The whole folder tree is copied, with each relative path kept, so the second run is
            // isolated from the test's own configuration.
            foreach (string file in Directory.GetFiles(bin, "*", SearchOption.AllDirectories))
            {
                string copy = dir + file.Substring(bin.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            using (var device = new StandIn())
            {
                var registry = new CfmRegistry(1) { AC = new AutoConnect { Enabled = true, Type = "Tcp", Address = "127.0.0.1", Port = device.Port } };
                Directory.CreateDirectory(Path.Combine(dir, "configuration"));
                using (var stream = File.Create(Path.Combine(dir, "configuration", "1.config")))
                    new XmlSerializer(typeof(CfmRegistry)).Serialize(stream, registry);
                using (Process program = Process.Start(new ProcessStartInfo("mono", Path.Combine(dir, "ForceView.exe")) { UseShellExecute = false }))
                {
                    try
                    {
                        device.WaitFor("connected");
                        // The program must outlive the connection, not only make it, so the test
                        // waits five seconds before checking that it has not exited.
                        Thread.Sleep(5000);
                        Assert.False(program.HasExited);
                    }
                    finally
                    {
                        // The child process is killed even when an assertion fails, so no
                        // ForceView instance outlives the test.
                        if (!program.HasExited)
                            program.Kill();
                        program.WaitForExit();
                    }
                }
            }
            Directory.Delete(dir, true);
        }
    }
}
