using System.Windows.Forms;

namespace EapConverter.Controls
{
    /// <summary>
    /// 共通リンクラベル
    /// </summary>
    public class CommonLinkLabel : LinkLabel
    {
    }
}
