using System;
using System.Linq;
using System.Windows.Forms;
using Bentley.MstnPlatformNET;
using Bentley.MstnPlatformNET.InteropServices;
using Xunit;

namespace SetCoordinateSystem.Tests
{
    // One class: both tests use the stand-in's one model.
    public class KeyinTests
    {
        private static string Run(params string[] keyins)
        {
            Console.SetIn(new System.IO.StringReader(string.Join("\n", keyins)));
            AddIn.Main(new[] { typeof(KeyinCommands).Assembly.Location });
            return Utilities.ComApp.ActiveModelReference.GetGCS(true)?.Name;
        }

        [Fact]
        public void QuickKeyinsAssignTheirZone()
        {
            foreach (string zone in new[] { "ef", "nf", "wf" })
                Assert.Equal("fl83-" + zone, Run("SetCoordinateSystem FL83" + zone.ToUpper()));
        }

        [Fact]
        public void DialogDeletesOrAssignsTheChosenSystem()
        {
            int shown = 0;
            Application.Idle += (sender, e) =>
            {
                Form form = Application.OpenForms.OfType<FormCoordinateSelector>().FirstOrDefault();
                // A null form also passes this check and returns, as does one already answered, so
                // each dialog is counted and accepted once: the first unchanged, the second with
                // system None, and the third with county Leon, whose zone is fl83-nf.
                if (form?.DialogResult != DialogResult.None)
                    return;
                ComboBox[] lists = form.Controls.OfType<ComboBox>().ToArray();
                if (++shown == 2)
                    lists[1].SelectedItem = "None";
                if (shown == 3)
                    lists[0].SelectedItem = "Leon";
                ((Button)form.AcceptButton).PerformClick();
            };
            Assert.Equal("fl83-ef", Run("SetCoordinateSystem FL83EF", "SetCoordinateSystem Dialog"));
            Assert.Null(Run("SetCoordinateSystem Dialog"));
            Assert.Equal("fl83-nf", Run("SetCoordinateSystem Dialog"));
            Assert.Equal("Leon", Properties.Settings.Default.County);
        }
    }
}
