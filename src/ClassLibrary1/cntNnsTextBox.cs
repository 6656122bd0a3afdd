using System.Linq;
using System.Windows.Forms;

namespace ClassLibrary1
{
    /// <summary>
    /// 条件入力用テキストボックス。数字以外が入力されている間 NnsErrValue は true。
    /// </summary>
    public class cntNnsTextBox : TextBox
    {
        public bool NnsErrValue
        {
            get { return !Text.All(char.IsDigit); }
        }
    }
}
