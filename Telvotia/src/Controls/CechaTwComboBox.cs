/*
 * Fills a drop-down from table sl_CechaTw, sorted by name, and returns a fixed tag for its value.
 */
namespace Telvotia.Controls
{
    public class CechaTwComboBox : TworDBComboBox
    {
        public override void Fill()
        {
            // Adds "(dowolna)" as value -1 and "(brak)" as value 0 ahead of the rows.
            FillWithQuery("Select ctw_Id,ctw_Nazwa from sl_CechaTw order by ctw_Nazwa", "ctw_Id", "ctw_Nazwa", "(dowolna)", "(brak)");
        }

        public override string GetSpecialTag()
        {
            // wskazanie na tag SELRIRENTextSerializer'a do serializowania pola
            return "#CECHA_TW#";
        }
    }
}
