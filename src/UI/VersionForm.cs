using System.Collections.Generic;
using System.Windows.Forms;
using EapConverter.Data;

namespace EapConverter.UI
{
    /// <summary>
    /// VersionForm
    /// </summary>
    public class VersionForm : Form
    {
        public VersionForm()
        {
        }
    }
}
