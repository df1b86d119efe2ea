using System;
using System.Collections.Generic;
using System.Linq;

namespace EapConverter.Data
{
    /// <summary>
    /// echデータ
    /// </summary>
    public class EchData
    {
        #region EchData members

        /// <summary>
        /// データ時刻
        /// </summary>
        public DateTime DataDateTime { get; set; }

        /// <summary>
        /// データ一覧
        /// </summary>
        public List<string> DataList { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public EchData()
        {
            this.DataList = new List<string>();
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCount">データ件数</param>
        public EchData(int dataCount)
        {
            this.DataList = new List<string>(dataCount);
            // Every slot starts as an empty string, so tags with no value for that time are
            // written as empty fields and indexing by tag index is valid.
            this.DataList.AddRange(Enumerable.Repeat(string.Empty, dataCount));
        }

        #endregion
    }
}
