using System.Linq;
using System.Windows.Forms;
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
            Assert.Contains(main, Ui.Run(() => Application.OpenForms.Cast<Form>().ToArray()));
            Assert.NotEmpty(Ui.Run(() => main.MdiChildren.OfType<DeviceForm>().ToArray()));
        }
    }
}
