using System;
using System.IO;
using System.Windows.Forms;

namespace DriverSwitcher {
    internal static class Paths {
        /// <summary>
        /// Path to the location where KScan3D_x64_config.xml and KScan3D.ini files are stored, as well as driver profiles
        /// </summary>
        internal static string ProfileDataPath {
            get   {
              // SpecialFolder.Personal is the user's Documents folder, so this gives e.g.
              // "C:\Users\<user>\Documents\KScan3D\Driver Profiles".
              string userDir = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
              return Path.Combine(userDir, @"KScan3D\Driver Profiles");
            } // end of get
        } // end of property ProfileDataPath

        /// <summary>
        /// Path to the location where application files are stored
        /// 
        /// Example: If the application (exe) is at 
        /// "C:\\Program Files\\KScan3D\\x64\\DriverSwitcher.exe" , 
        ///  AppDir = "C:\\Program Files\\KScan3D\\x64"
        /// </summary>
        internal static string AppDir {
           get {
              return Path.GetDirectoryName(Application.ExecutablePath);
           } // end of get
       } // end of property AppDir

       /// <summary>
       /// Path to the default driver profile file
       /// </summary>
       internal static string DefaultProfile {
           get {
              // With the AppDir example this is "C:\Program
              // Files\KScan3D\x64\DefaultDrivers.profile".
              return Path.Combine(AppDir, "DefaultDrivers.profile");
           } // end of get
        } // end of property DefaultProfile

        internal static string ApplicationExe
        {
            get
            {
                // Only the file name, without its folder, e.g. "DriverSwitcher.exe".
                return Path.GetFileName(Application.ExecutablePath);
            } // end of get
        } // end of property ApplicationExe
    } // end of class Paths
} // end of namespace DriverSwitcher
