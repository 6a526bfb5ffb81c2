namespace mSaldo
{
    /// <summary>
    /// Klasa przedstawiająca eKONTO.
    /// </summary>
    public class eKONTO : Rachunki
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
        /// Właściwość zwraca nazwę pliku z obrazą logo eKONTA.
        /// </summary>
        public override string Logo { get { return logo; } }
        
        /// <summary>
        /// Właściwość zwraca nazwę rachuku.
        /// </summary>
        public override string Nazwa { get { return nazwa;} }

        #endregion

        #region Konstruktorya Klasy

        /// <summary>
        /// Tworzy obiekt klasy. Przypisuje wartości atrybutów.
        /// </summary>
        public eKONTO()
        {
            // Both values are set in the constructor, so Logo and Nazwa are never null on an
            // instance.
            logo = "ekonto.png";
            nazwa = "eKONTO";
        }

        #endregion

        
    }
}
