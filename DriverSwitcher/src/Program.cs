using System;
using System.Windows.Forms;

using System.IO;
using System.Reflection;

using DevExpress.Skins;
using DevExpress.LookAndFeel;
using DevExpress.Utils;

namespace DriverSwitcher {
    static class Program {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main() {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // The skin is registered before the form is built, so it is already known to
            // DevExpress when the form's controls are created.
            ApplySkin();

            Application.Run(new DriverSwitcherForm());
        } // end of method Main
        
        internal static void ApplySkin() {
            // Register a custom skin assembly
            string ks3DSkinDllPath = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), 
                "ks3dskin.dll");
            
            // Load assembly from the ks3dskin.dll file.
            Assembly asm = Assembly.LoadFile(ks3DSkinDllPath);
            // Let the Skin Manager utilize the skins within the specified custom skin assembly.
            SkinManager.Default.RegisterAssembly(asm);
        }
    } // end of class Program
} // end of namespace DriverSwitcher
