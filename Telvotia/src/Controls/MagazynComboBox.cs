/*
 * Fills a drop-down with rows of sl_Magazyn sorted by name, with or without a leading extra
 * choice.
 */
namespace Telvotia.Controls
{
    public class MagazynComboBox : TworDBComboBox
    {
        public void FillBezDowolnego()
        {
            // Empty strings skip both extra items, so only database rows appear.
            FillWithQuery("Select mag_Id,mag_Nazwa from sl_Magazyn ORDER by mag_Nazwa", "mag_Id", "mag_Nazwa", "", "");
        }

        public override void Fill()
        {
            // Adds "(dowolny)" as value -1, with no "(brak)" item.
            FillWithQuery("Select mag_Id,mag_Nazwa from sl_Magazyn ORDER by mag_Nazwa", "mag_Id", "mag_Nazwa", "(dowolny)", "");
        }

        public override string GetSpecialTag()
        {
            // wskazanie na tag SELRIRENTextSerializer'a do serializowania pola
            return "#MAGAZYN#";
        }
    }
}
