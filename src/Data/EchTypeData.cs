/*
 * Records a data name and the widest fractional-digit count seen among values passed to
 * SetDecimals, which can only raise Decimals, never lower it.
 */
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
            // Null becomes an empty string, so no point is found and Decimals is left unchanged.
            string text = (value ?? string.Empty).Trim();
            int pos = text.IndexOf('.');
            if (pos >= 0)
            {
                // Counts the digits after the point: for "12.345", pos is 2 and length is 6,
                // giving 3.
                this.Decimals = Math.Max(this.Decimals, text.Length - pos - 1);
            }
        }
    }
}
