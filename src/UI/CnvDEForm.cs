using System.Collections.Generic;
using System.Windows.Forms;
using EapConverter.Data;

namespace EapConverter.UI
{
    /// <summary>
    /// CnvDEForm
    /// </summary>
    public class CnvDEForm : Form
    {
        public CnvDEForm(List<CnvSrcData> cnvSrcList)
        {
        }
    }
}
