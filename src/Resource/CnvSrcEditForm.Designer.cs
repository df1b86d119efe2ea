namespace EapConverter.Resource {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder のクラスを ResGen
    // またはその MSBuild と統合を追加しました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行しなおすか、または VS プロジェクトをビルドしてください。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class CnvSrcEditForm {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal CnvSrcEditForm() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager のインスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("EapConverter.Resource.CnvSrcEditForm", typeof(CnvSrcEditForm).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースの現在のスレッドの CurrentUICulture
        ///   プロパティをオーバーライドします。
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
        
        /// <summary>
        ///   最大文字数 {0} のように類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Lbl_Name_MaxLength {
            get {
                return ResourceManager.GetString("Lbl_Name_MaxLength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   出力先フォルダを入力してください。 のように類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Msg_DstDir_Empty {
            get {
                return ResourceManager.GetString("Msg_DstDir_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   出力先フォルダ名として不正な文字列が入力されています。 のように類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Msg_DstDir_Invalid {
            get {
                return ResourceManager.GetString("Msg_DstDir_Invalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   出力先フォルダ名として不正な文字列が入力されています。\n[{0}] が存在しません。 のように類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Msg_DstDir_NotExist {
            get {
                return ResourceManager.GetString("Msg_DstDir_NotExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   入力データ名 {0} は使用済みです。 のように類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Msg_Name_Duplicate {
            get {
                return ResourceManager.GetString("Msg_Name_Duplicate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   データ名を入力してください。 のように類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Msg_Name_Empty {
            get {
                return ResourceManager.GetString("Msg_Name_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   データ名に使用可能な文字列は、英数字とアンダースコアのみです。 のように類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Msg_Name_Invalid {
            get {
                return ResourceManager.GetString("Msg_Name_Invalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   データ名は {0} 文字以内入力してください。 のように類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Msg_Name_OutOfRange {
            get {
                return ResourceManager.GetString("Msg_Name_OutOfRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   入力元フォルダパスを入力してください。 のように類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Msg_SrcDir_Empty {
            get {
                return ResourceManager.GetString("Msg_SrcDir_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   入力元フォルダ名として不正な文字列が入力されています。 のように類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Msg_SrcDir_Invalid {
            get {
                return ResourceManager.GetString("Msg_SrcDir_Invalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   入力元フォルダ名として不正な文字列が入力されています。[{0}] が存在しません。 のように類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Msg_SrcDir_NotExist {
            get {
                return ResourceManager.GetString("Msg_SrcDir_NotExist", resourceCulture);
            }
        }
    }
}
