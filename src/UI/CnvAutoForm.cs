using System.Collections.Generic;
using System.Windows.Forms;
using EapConverter.Data;

namespace EapConverter.UI
{
    /// <summary>
    /// CnvAutoForm
    /// </summary>
    public class CnvAutoForm : Form
    {
        /// <summary>
        /// 終了要求
        /// </summary>
        public bool ExitApp { get; set; }

        public CnvAutoForm(List<CnvSrcData> cnvSrcList)
        {
        }
    }
}
