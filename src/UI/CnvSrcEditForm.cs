using System.Collections.Generic;
using System.Windows.Forms;
using EapConverter.Data;

namespace EapConverter.UI
{
    /// <summary>
    /// CnvSrcEditForm
    /// </summary>
    public class CnvSrcEditForm : Form
    {
        public CnvSrcEditForm(CnvSrcData cnvSrc, List<CnvSrcData> cnvSrcList)
        {
        }
    }
}
