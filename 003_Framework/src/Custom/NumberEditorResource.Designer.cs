namespace Framework.Custom {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronlyTypedResourceBuilder が ResGen
    // または Visual Studio のようなツールを使用して .resx ファイルから自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class NumberEditorResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal NumberEditorResource() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Framework.Custom.NumberEditorResource", typeof(NumberEditorResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべてのリソース検索の
        ///   現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static byte[] CursorInput {
            get {
                object obj = ResourceManager.GetObject("CursorInput", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] CursorLeftRight {
            get {
                object obj = ResourceManager.GetObject("CursorLeftRight", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] CursorUpDown {
            get {
                object obj = ResourceManager.GetObject("CursorUpDown", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   「入力値が不正です」 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string InputError_Invalid {
            get {
                return ResourceManager.GetString("InputError_Invalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   "入力値が上限を超えました" に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string InputError_Max {
            get {
                return ResourceManager.GetString("InputError_Max", resourceCulture);
            }
        }
        
        /// <summary>
        ///   "入力値が下限を超えました" に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string InputError_Min {
            get {
                return ResourceManager.GetString("InputError_Min", resourceCulture);
            }
        }
    }
}
