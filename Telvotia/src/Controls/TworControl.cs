/*
 * A shared contract for reading, restoring and tagging input control values.
 */
namespace Telvotia.Controls
{
    public interface TworControl
    {
        string GetSpecialTag();

        object GetCurrentVal();

        void SetCurrentVal(object value);       
    }
    
}
