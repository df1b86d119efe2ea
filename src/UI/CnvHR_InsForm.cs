using System.Collections.Generic;
using System.Windows.Forms;
using EapConverter.Data;

namespace EapConverter.UI
{
    /// <summary>
    /// CnvHR_InsForm
    /// </summary>
    public class CnvHR_InsForm : Form
    {
        public CnvHR_InsForm()
        {
        }
    }
}
