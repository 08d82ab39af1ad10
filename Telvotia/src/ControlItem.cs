/*
 * Pairs a display caption with an arbitrary value, so list controls can show one text while
 * handing back a separate datum.
 */
namespace Telvotia
{
    public class ControlItem
    {
        public string Caption
        {
            get { return _Caption; }
            set { _Caption = value; }
        }
        private string _Caption = "No Caption Set";

        public object Value
        {
            get { return _Value; }
            set { _Value = value; }
        }
        private object _Value = 0;
    }
}
