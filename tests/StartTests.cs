using System;
using System.Windows.Forms;
using Xunit;

namespace ForceView.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowOpensAfterTheSplash()
        {
            MainForm main = Ui.Start();

            Assert.True(Ui.Run(() => main.IsMdiContainer));
            Ui.WaitFor(() => Application.OpenForms.Count == 1);
            Assert.Same(main, Ui.Run(() => Application.OpenForms[0]));
        }
    }
}
