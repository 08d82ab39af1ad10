namespace Telvotia.Controls
{
    public class FlagaComboBox : TworDBComboBox
    {
        public FlagaComboBox()
        {
            _nRodzajFlagi = 0;
        }

        /// <summary>
        /// ustawienie rodzaju flagi
        /// </summary>
        /// <param name="nRodzajFlagi"></param>
        public void SetRodzajFlagi(int nRodzajFlagi)
        {
            _nRodzajFlagi = nRodzajFlagi;
        }

        /// <summary>
        /// wypełnienie odpowiednią listą
        /// </summary>
        public override void Fill()
        {
            FillWithQuery("select flg_Id,flg_Text from fl__Flagi where flg_IdGrupy = " + _nRodzajFlagi.ToString() + " ORDER by flg_Text", "flg_Id", "flg_Text", "(dowolna)", "(brak)");
        }

        /// <summary>
        /// wskazanie na tag SELRIRENTextSerializer'a do serializowania pola
        /// </summary>
        /// <returns></returns>
        public override string GetSpecialTag()
        {
            return "#FLAGA#";
        }

        /// <summary>
        /// id rodzaju flagi z którego wczytujemy wypełnienie
        /// </summary>
        private int _nRodzajFlagi;
    }
}
