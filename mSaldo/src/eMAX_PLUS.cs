namespace mSaldo
{
    /// <summary>
    /// Klasa przedstawiająca eMAX PLUS.
    /// </summary>
    public class eMAX_PLUS : Rachunki
    {
        #region Atrybuty

        /// <summary>
        /// These fields hide the base class's private ones, and the overridden getters return
        /// these.
        /// </summary>
        private string logo;
        private string nazwa;

        #endregion

        #region Właściwości Klasy

        /// <summary>
        /// Właściwość zwraca nazwę pliku z obrazą logo eMAXa PLUS.
        /// </summary>
        public override string Logo { get { return logo; } }
        
        /// <summary>
        /// Właściwość zwraca nazwę rachunku.
        /// </summary>
        public override string Nazwa { get { return nazwa; } }

        #endregion

        #region Konstruktorya Klasy

        /// <summary>
        /// Tworzy obiekt klasy. Przypisuje wartości atrybutów.
        /// </summary>
        public eMAX_PLUS()
        {
            logo = "emaxplus.png";
            // The display name has a space where the class name has an underscore.
            nazwa = "eMAX PLUS";
        }

        #endregion
    }
}
