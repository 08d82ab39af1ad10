/*
 * Fills a drop-down from table sl_GrupaTw, sorted by name, and returns a fixed tag for its value.
 */
namespace Telvotia.Controls
{
    public class GrupaTwComboBox : TworDBComboBox
    {
        public override void Fill()
        {
            // Adds "(dowolna)" as value -1 and "(brak)" as value 0 ahead of the rows.
            FillWithQuery("Select grt_Id,grt_Nazwa from sl_GrupaTw order by grt_Nazwa", "grt_Id", "grt_Nazwa", "(dowolna)", "(brak)");
        }

        public override string GetSpecialTag()
        {
            // wskazanie na tag SELRIRENTextSerializer'a do serializowania pola
            return "#GRUPA_TW#";
        }
    }
}
