using System;

namespace EapConverter.Data
{
    /// <summary>
    /// 変数型定義データ
    /// </summary>
    public class EchTypeData
    {
        /// <summary>
        /// データ名
        /// </summary>
        public string DataName { get; set; }

        /// <summary>
        /// 小数桁数
        /// </summary>
        public int Decimals { get; set; }

        /// <summary>
        /// 値の小数桁数を反映する（これまでの最大桁数を保持）
        /// </summary>
        /// <param name="value">値</param>
        public void SetDecimals(string value)
        {
            int pos = string.IsNullOrEmpty(value) ? -1 : value.Trim().IndexOf('.');
            if (pos >= 0)
            {
                this.Decimals = Math.Max(this.Decimals, value.Trim().Length - pos - 1);
            }
        }
    }
}
