using System.Collections.Generic;
using System.Windows.Forms;
using EapConverter.Data;

namespace EapConverter.UI
{
    /// <summary>
    /// CnvHRForm
    /// </summary>
    public class CnvHRForm : Form
    {
        public CnvHRForm(List<CnvSrcData> cnvSrcList)
        {
        }
    }
}
