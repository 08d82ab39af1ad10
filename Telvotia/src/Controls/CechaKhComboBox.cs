/*
 * Fills a drop-down from table sl_CechaKh, sorted by name, and returns a fixed tag for its value.
 */
namespace Telvotia.Controls
{
    public class CechaKhComboBox : TworDBComboBox
    {
        public override void Fill()
        {
            // Adds "(dowolna)" as value -1 and "(brak)" as value 0 ahead of the rows.
            FillWithQuery("Select ckh_Id,ckh_Nazwa from sl_CechaKh order by ckh_Nazwa", "ckh_Id", "ckh_Nazwa", "(dowolna)", "(brak)");
        }

        public override string GetSpecialTag()
        {
            // wskazanie na tag SELRIRENTextSerializer'a do serializowania pola
            return "#CECHA_KH#";
        }
    }
}
