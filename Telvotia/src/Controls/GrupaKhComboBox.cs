/*
 * Fills a drop-down from table sl_GrupaKh, sorted by name, and returns a fixed tag for its value.
 */
namespace Telvotia.Controls
{
    public class GrupaKhComboBox : TworDBComboBox
    {
        public override void Fill()
        {
            // Adds "(dowolna)" as value -1 and "(brak)" as value 0 ahead of the rows.
            FillWithQuery("Select grk_Id,grk_Nazwa from sl_GrupaKh order by grk_Nazwa", "grk_Id", "grk_Nazwa", "(dowolna)", "(brak)");
        }

        public override string GetSpecialTag()
        {
            // wskazanie na tag SELRIRENTextSerializer'a do serializowania pola
            return "#GRUPA_KH#";
        }
    }
}
