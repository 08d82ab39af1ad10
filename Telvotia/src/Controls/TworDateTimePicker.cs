using System;
using System.Windows.Forms;

namespace Telvotia.Controls
{
    public class TworDateTimePicker:DateTimePicker, TworControl
    {
        public string _strTag;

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
        /// Same text form as TworDate, for example "20240131", so both date controls read back
        /// alike.
        /// </summary>
        public object GetCurrentVal()
        {
            return this.Value.ToString("yyyyMMdd");
        }

        /// <summary>
        /// Accepts a DateTime or the text that GetCurrentVal returns; anything else is logged and
        /// ignored, and the control keeps its previous date.
        /// </summary>
        public void SetCurrentVal(object value)
        {
            try
            {
                this.Value = (value is string ? DateTime.ParseExact((string)value, "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture) : (DateTime)value);
            }
            catch(Exception ex)
            {
                Telvotia.TworLog.getInstance().LogError("Error in SetCurrentVal for DateTimePicker " + value + ex.Message);
            }
        }

        #endregion
    }
}
