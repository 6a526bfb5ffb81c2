namespace mSaldo
{
    /// <summary>
    /// Klasa przedstawiająca izzyKONTO.
    /// </summary>
    public class izzyKonto : Rachunki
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
        /// Właściwość zwraca nazwę pliku z obrazą logo izzyKontA.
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
       public izzyKonto()
        {
            // Unlike the other account types, the logo file name is not the lowercased class name.
            logo = "izzy.png";
            nazwa = "izzyKonto";
        }

       #endregion
    }
}
