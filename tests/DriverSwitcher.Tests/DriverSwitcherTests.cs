using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DriverSwitcher.Tests {
    // One class, so that the tests, which share the stand-in's store setting, run one at a time.
    public class DriverSwitcherTests : IDisposable {
        private readonly String store = Path.GetTempFileName();

        public DriverSwitcherTests() {
            File.Copy(Path.Combine(Paths.AppDir, "DriverStore.sample.txt"), store, true);
            Environment.SetEnvironmentVariable("DRIVER_STORE_FILE", store);
        } // end of constructor DriverSwitcherTests

        public void Dispose() {
            File.Delete(store);
        } // end of method Dispose

        private static String[] Rows(DriverSwitcherForm form) {
            return (form.DriverBoxes.Select(box => String.Join(",", box.Items.Cast<String>()) + " = " + box.SelectedItem).ToArray());
        } // end of method Rows

        [Fact]
        public void FormListsEachDeviceWithItsDriversAndTheInstalledOneSelected() {
            using (DriverSwitcherForm form = new DriverSwitcherForm()) {
                Assert.Equal(new[] {
                    "libusbK (v3.0.7.0),Microsoft (v1.8.0.595) = Microsoft (v1.8.0.595)",
                    "OpenNI (v5.1.0.41),PrimeSense (v3.1.3.1) = PrimeSense (v3.1.3.1)" }, Rows(form));
                Assert.Equal("", form.StatusLabel.Text);
            } // end of using
        } // end of method FormListsEachDeviceWithItsDriversAndTheInstalledOneSelected

        [Fact]
        public void FormSaysSoWhenNoDeviceIsFound() {
            File.WriteAllText(store, "USB\\VID_0000&PID_0000\tOther\tAcme\t1.0\t1\n");
            using (DriverSwitcherForm form = new DriverSwitcherForm()) {
                Assert.Empty(form.DriverBoxes);
                Assert.Equal("No device was found.", form.StatusLabel.Text);
            } // end of using
        } // end of method FormSaysSoWhenNoDeviceIsFound

        [Fact]
        public void ApplySkinRegistersTheSkinAssemblyBesideTheExe() {
            Program.ApplySkin();
        } // end of method ApplySkinRegistersTheSkinAssemblyBesideTheExe
    } // end of class DriverSwitcherTests
} // end of namespace DriverSwitcher.Tests
