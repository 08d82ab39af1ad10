/*
 * Fills a drop-down from table sl_Kategoria, sorted by name, and returns a fixed tag for its
 * value.
 */
namespace Telvotia.Controls
{
    public class KategoriaComboBox : TworDBComboBox
    {
        public override void Fill()
        {
            // Adds "(dowolna)" as value -1 and "(brak)" as value 0 ahead of the rows.
            FillWithQuery("Select kat_Id,kat_Nazwa from sl_Kategoria order by kat_Nazwa", "kat_Id", "kat_Nazwa", "(dowolna)", "(brak)");
        }

        public override string GetSpecialTag()
        {
            // wskazanie na tag SELRIRENTextSerializer'a do serializowania pola
            return "#KATEGORIA#";
        }
    }
}
