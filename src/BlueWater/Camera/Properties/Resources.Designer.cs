namespace Talrelor.BlueWater.Camera.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Talrelor.BlueWater.Camera.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string CaptionNanoflowCamera {
            get {
                return ResourceManager.GetString("CaptionNanoflowCamera", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap Color_fontHS {
            get {
                object obj = ResourceManager.GetObject("Color_fontHS", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap ColorHS {
            get {
                object obj = ResourceManager.GetObject("ColorHS", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Compile {
            get {
                object obj = ResourceManager.GetObject("Compile", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap CopyHS {
            get {
                object obj = ResourceManager.GetObject("CopyHS", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static string Copyright {
            get {
                return ResourceManager.GetString("Copyright", resourceCulture);
            }
        }

        internal static string CursorPositionStatus {
            get {
                return ResourceManager.GetString("CursorPositionStatus", resourceCulture);
            }
        }

        internal static string CursorPositionText {
            get {
                return ResourceManager.GetString("CursorPositionText", resourceCulture);
            }
        }

        internal static string DisplayStatus {
            get {
                return ResourceManager.GetString("DisplayStatus", resourceCulture);
            }
        }

        internal static string ErrorAviCompressorRequired {
            get {
                return ResourceManager.GetString("ErrorAviCompressorRequired", resourceCulture);
            }
        }

        internal static string ErrorCompressorNotSelected {
            get {
                return ResourceManager.GetString("ErrorCompressorNotSelected", resourceCulture);
            }
        }

        internal static string ErrorCompressorsUnavailable {
            get {
                return ResourceManager.GetString("ErrorCompressorsUnavailable", resourceCulture);
            }
        }

        internal static string ErrorDeviceUnavailable {
            get {
                return ResourceManager.GetString("ErrorDeviceUnavailable", resourceCulture);
            }
        }

        internal static string ErrorInvalidExtension {
            get {
                return ResourceManager.GetString("ErrorInvalidExtension", resourceCulture);
            }
        }

        internal static string ErrorInvalidVideoFormat {
            get {
                return ResourceManager.GetString("ErrorInvalidVideoFormat", resourceCulture);
            }
        }

        internal static string ErrorLostConnection {
            get {
                return ResourceManager.GetString("ErrorLostConnection", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap LegendHS {
            get {
                object obj = ResourceManager.GetObject("LegendHS", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap LineColorHS {
            get {
                object obj = ResourceManager.GetObject("LineColorHS", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static string Live {
            get {
                return ResourceManager.GetString("Live", resourceCulture);
            }
        }

        internal static string Off {
            get {
                return ResourceManager.GetString("Off", resourceCulture);
            }
        }

        internal static string On {
            get {
                return ResourceManager.GetString("On", resourceCulture);
            }
        }

        internal static string Paused {
            get {
                return ResourceManager.GetString("Paused", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap PauseHS {
            get {
                object obj = ResourceManager.GetObject("PauseHS", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap PlayHS {
            get {
                object obj = ResourceManager.GetObject("PlayHS", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap PointerHS {
            get {
                object obj = ResourceManager.GetObject("PointerHS", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap RecordHS {
            get {
                object obj = ResourceManager.GetObject("RecordHS", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static string RecordingStatus {
            get {
                return ResourceManager.GetString("RecordingStatus", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap Refresh {
            get {
                object obj = ResourceManager.GetObject("Refresh", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap saveHS {
            get {
                object obj = ResourceManager.GetObject("saveHS", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap StopHS {
            get {
                object obj = ResourceManager.GetObject("StopHS", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Video {
            get {
                object obj = ResourceManager.GetObject("Video", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Icon Vidoe {
            get {
                object obj = ResourceManager.GetObject("Vidoe", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap WindowsHS {
            get {
                object obj = ResourceManager.GetObject("WindowsHS", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
    }
}
