namespace mSaldo
{
    /// <summary>
    /// Klasa przedstawiająca eMAX.
    /// </summary>
    public class eMAX : Rachunki
    {
        #region Atrybuty

        /// <summary>
        /// The values are set in the field initialisers, so the empty constructor needs nothing and
        /// every instance gets the same logo and name.
        /// </summary>
        private string logo = "emax.png";
        private string nazwa = "eMAX";

        #endregion

        #region Właściwości Klasy

        /// <summary>
        /// Właściwość zwraca nazwę pliku z obrazą logo eMAXa.
        /// </summary>
        public override string Logo { get { return logo; } }
        
        /// <summary>
        /// Właściwość nazwę rachunku.
        /// </summary>
        public override string Nazwa { get { return nazwa; } }
    
        #endregion

        #region Konstruktorya klasy

        /// <summary>
        /// Tworzy pusty obiekt klasy.
        /// </summary>
        public eMAX()
        {

        }

        #endregion
    }
}
