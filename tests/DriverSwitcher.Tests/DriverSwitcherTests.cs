/*
 * xUnit tests for DriverSwitcherForm, each run against a fresh temporary copy of a sample driver
 * store whose path is put in DRIVER_STORE_FILE before the form is created. Dispose releases the
 * form and deletes the copy. Tests edit the store file directly to fake an empty store or a
 * refused switch, then check the combo box selections and the status label.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace DriverSwitcher.Tests {
    // One class, so that the tests, sharing the store, run one at a time.
    public class DriverSwitcherTests : IDisposable {
        private readonly String store = Path.GetTempFileName();
        private readonly DriverSwitcherForm form;

        public DriverSwitcherTests() {
            // GetTempFileName has already created an empty file, so the copy must overwrite it.
            // The relative path climbs five levels from Paths.AppDir to reach the stubs folder.
            File.Copy(Path.Combine(Paths.AppDir, "../../../../../stubs/DriverStore.sample.txt"), store, true);
            Environment.SetEnvironmentVariable("DRIVER_STORE_FILE", store);
            form = new DriverSwitcherForm();
        } // end of constructor DriverSwitcherTests

        public void Dispose() {
            form.Dispose();
            File.Delete(store);
        } // end of method Dispose

        private String Selected() {
            return (String.Join(" ", form.DriverBoxes.Select(box => box.SelectedItem.ToString().Split(' ')[0])));
        } // end of method Selected

        [Fact]
        public void ListsDevicesWithInstalledDriverSelected() {
            Assert.Equal(new[] { "libusbK (v3.0.7.0) Microsoft (v1.8.0.595)", "OpenNI (v5.1.0.41) PrimeSense (v3.1.3.1)" },
                form.DriverBoxes.Select(box => String.Join(" ", box.Items.Cast<String>())));
            Assert.Equal("Microsoft PrimeSense", Selected());
        } // end of method ListsDevicesWithInstalledDriverSelected

        [Fact]
        public void SaysWhenNoDeviceIsFound() {
            File.WriteAllText(store, "");
            form.ListDevices();
            Assert.Equal("No device was found.", form.StatusLabel.Text);
        } // end of method SaysWhenNoDeviceIsFound

        [Fact]
        public void ApplySwitchesChosenDriversAndNamesRefusedDevice() {
            form.DriverBoxes[0].SelectedIndex = 0;
            form.DriverBoxes[1].SelectedIndex = 0;
            // Index 0 picks libusbK and OpenNI. Dropping the OpenNI lines from the store makes the
            // second device, Depth Camera, refuse its switch, so it stays on PrimeSense.
            File.WriteAllLines(store, File.ReadAllLines(store).Where(line => !line.Contains("OpenNI")));
            form.SwitchDrivers(form.SelectedDrivers());
            Assert.Equal("libusbK PrimeSense", Selected());
            Assert.Equal("Could not switch: Depth Camera", form.StatusLabel.Text);
        } // end of method ApplySwitchesChosenDriversAndNamesRefusedDevice

        [Fact]
        public void SavedProfileLoadsBackAfterDefaults() {
            String profilePath = Path.Combine(store + ".folder", "Saved.profile");
            form.DriverBoxes[0].SelectedIndex = 0;
            form.SaveProfile(profilePath);
            // The default profile is expected to select Microsoft and OpenNI.
            form.LoadProfile(Paths.DefaultProfile);
            Assert.Equal("Microsoft OpenNI", Selected());
            form.LoadProfile(profilePath);
            // The saved profile's folder is deleted before the last assertion, so it is removed
            // even if that assertion fails.
            Directory.Delete(store + ".folder", true);
            Assert.Equal("libusbK PrimeSense", Selected());
        } // end of method SavedProfileLoadsBackAfterDefaults

        [Fact]
        public void BadProfileSwitchesNothing() {
            form.LoadProfile(store + ".missing");
            Assert.Equal("Could not load " + store + ".missing", form.StatusLabel.Text);
            // The store file is not a valid profile, and a failed load must leave both selections
            // unchanged.
            form.LoadProfile(store);
            Assert.Equal("Could not load " + store, form.StatusLabel.Text);
            Assert.Equal("Microsoft PrimeSense", Selected());
        } // end of method BadProfileSwitchesNothing

        [Fact]
        public void ApplySkinRegistersSkinAssembly() {
            // Passes as long as ApplySkin throws nothing.
            Program.ApplySkin();
        } // end of method ApplySkinRegistersSkinAssembly
    } // end of class DriverSwitcherTests
} // end of namespace DriverSwitcher.Tests
