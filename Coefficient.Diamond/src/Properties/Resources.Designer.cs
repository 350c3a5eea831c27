namespace Coefficient.Diamond.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Coefficient.Diamond.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static System.Drawing.Bitmap Add {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Add", resourceCulture); }
        }
        
        internal static System.Drawing.Bitmap Delete {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Delete", resourceCulture); }
        }
        
        internal static System.Drawing.Bitmap Edit {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Edit", resourceCulture); }
        }
        
        internal static System.Drawing.Bitmap MoveUp {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("MoveUp", resourceCulture); }
        }
        
        internal static System.Drawing.Bitmap MoveDown {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("MoveDown", resourceCulture); }
        }
        
        internal static System.Drawing.Bitmap Blank {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Blank", resourceCulture); }
        }
    }
}
