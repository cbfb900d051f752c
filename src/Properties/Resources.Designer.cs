namespace PDFSplit.Properties
{

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), System.Diagnostics.DebuggerNonUserCodeAttribute(), System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;

        private static System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("PDFSplit.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string CannotCreateDestFolder
        {
            get
            {
                return ResourceManager.GetString("CannotCreateDestFolder", resourceCulture);
            }
        }

        internal static string CannotDetect
        {
            get
            {
                return ResourceManager.GetString("CannotDetect", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap eDocPrintPro_transparent_logo
        {
            get
            {
                object obj = ResourceManager.GetObject("eDocPrintPro_transparent_logo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string errExtract1
        {
            get
            {
                return ResourceManager.GetString("errExtract1", resourceCulture);
            }
        }

        internal static string errExtract2
        {
            get
            {
                return ResourceManager.GetString("errExtract2", resourceCulture);
            }
        }

        internal static string errExtract3
        {
            get
            {
                return ResourceManager.GetString("errExtract3", resourceCulture);
            }
        }

        internal static string IncorrectDestPath
        {
            get
            {
                return ResourceManager.GetString("IncorrectDestPath", resourceCulture);
            }
        }

        internal static string InvalidEDocDriver
        {
            get
            {
                return ResourceManager.GetString("InvalidEDocDriver", resourceCulture);
            }
        }

        internal static string InvalidField
        {
            get
            {
                return ResourceManager.GetString("InvalidField", resourceCulture);
            }
        }

        internal static string LicManMissing
        {
            get
            {
                return ResourceManager.GetString("LicManMissing", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap maylogo
        {
            get
            {
                object obj = ResourceManager.GetObject("maylogo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string NewChainWithPlugin
        {
            get
            {
                return ResourceManager.GetString("NewChainWithPlugin", resourceCulture);
            }
        }

        internal static string NoCodePartFileName
        {
            get
            {
                return ResourceManager.GetString("NoCodePartFileName", resourceCulture);
            }
        }

        internal static string NonSilentPluginMsg
        {
            get
            {
                return ResourceManager.GetString("NonSilentPluginMsg", resourceCulture);
            }
        }

        internal static string PDFFilter
        {
            get
            {
                return ResourceManager.GetString("PDFFilter", resourceCulture);
            }
        }

        internal static string PdfSplitSaveAs
        {
            get
            {
                return ResourceManager.GetString("PdfSplitSaveAs", resourceCulture);
            }
        }

        internal static string PluginName
        {
            get
            {
                return ResourceManager.GetString("PluginName", resourceCulture);
            }
        }

        internal static string pluginTitle
        {
            get
            {
                return ResourceManager.GetString("pluginTitle", resourceCulture);
            }
        }
    }
}
