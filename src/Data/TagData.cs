namespace EapConverter.Data
{
    /// <summary>
    /// タグデータ
    /// </summary>
    public class TagData
    {
        /// <summary>
        /// ポイント名
        /// </summary>
        public string PointName { get; set; }

        /// <summary>
        /// データ名（echファイルの列名）
        /// </summary>
        public string DataName { get; set; }

        /// <summary>
        /// 列番号（タグファイルの行順）
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// タグ名称（フルパス - 機銘だけを取る）
        /// </summary>
        public string TagNameWithFullPath
        {
            get
            {
                int pos = string.IsNullOrEmpty(this.PointName) ? -1 : this.PointName.IndexOf(':');
                return pos < 0 ? this.PointName : this.PointName.Substring(pos + 1);
            }
        }
    }
}
