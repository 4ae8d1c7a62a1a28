// Stand-in for DevExpress's skin manager: it only keeps a skin assembly's skins by name.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace DevExpress.Skins {
    public class SkinManager {
        public static readonly SkinManager Default = new SkinManager();
        // Skin name -> resource prefix, from a skin class's SkinInfo1.
        private readonly Dictionary<String, String> skins = new Dictionary<String, String>();

        public void RegisterAssembly(Assembly assembly) {
            foreach (Type type in assembly.GetExportedTypes()) {
                PropertyInfo skinInfo = type.GetProperty("SkinInfo1", typeof(String[]));
                if (skinInfo != null) {
                    String[] info = (String[])skinInfo.GetValue(Activator.CreateInstance(type));
                    skins[info[0]] = info[1];
                } // end of if
            } // end of foreach
        } // end of method RegisterAssembly
    } // end of class SkinManager
} // end of namespace DevExpress.Skins

// For the program's using lines.
namespace DevExpress.LookAndFeel {
    internal class NamespaceStandIn { }
}

namespace DevExpress.Utils {
    internal class NamespaceStandIn { }
}
