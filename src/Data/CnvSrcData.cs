using Microsoft.VisualBasic.FileIO;
using System.Collections.Generic;

namespace EapConverter.Data
{
    /// <summary>
    /// 変換設定
    /// </summary>
    public class CnvSrcData
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 変換元ディレクトリ
        /// </summary>
        public string SrcDirPath { get; set; }

        /// <summary>
        /// 変換先ディレクトリ
        /// </summary>
        public string DstDirPath { get; set; }

        /// <summary>
        /// タグ一覧
        /// </summary>
        public List<TagData> TagList { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CnvSrcData()
        {
            // TagList starts empty rather than null, so callers can add tags or count them without
            // a null check; Read in CnvSrcFile never fills it.
            TagList = new List<TagData>();
        }
    }
}
