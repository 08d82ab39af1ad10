/*
 * A text box that exposes its text through TworControl, and returns the tag stored by
 * setSpecialTag.
 */
using System.Windows.Forms;

namespace Telvotia.Controls
{
    public class TworTextBox:TextBox,TworControl
    {        
        public string _strTag;

        //reimplementacja interfejsu TworControl
        #region TworControl Members

        public void setSpecialTag(string strTag)
        {
            _strTag = strTag;
        }

        public string GetSpecialTag()
        {
            return _strTag;
        }

        public object GetCurrentVal()
        {
            return this.Text;
        }

        public void SetCurrentVal(object value)
        {
            // Stores any value as its ToString text; a null value throws here.
            this.Text = value.ToString();
        }

        #endregion


        }
}
