using System;
using System.Windows.Forms;

namespace Telvotia.Controls
{
    class TworDate:DateTimePicker, TworControl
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

        /// <summary>
        /// Returns the date as an eight-digit string such as "20240131", not a DateTime, so callers
        /// compare it as text.
        /// </summary>
        public object GetCurrentVal()
        {
            return this.Value.ToString("yyyyMMdd");
        }

        /// <summary>
        /// Accepts a boxed DateTime or the eight-digit text that GetCurrentVal returns; anything
        /// else is logged, leaving the current date unchanged.
        /// </summary>
        public void SetCurrentVal(object value)
        {
            try
            {
                this.Value = (value is string ? DateTime.ParseExact((string)value, "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture) : (DateTime)value);
            }
            catch (Exception ex)
            {
                TworLog.getInstance().LogError("błąd przypisywania wartości na kontrolce do daty " + ex.Message);
            }
        }
        #endregion

       

    }
}
