namespace mSaldo
{
    /// <summary>
    /// Klasa przedstawiająca ukryte saldo.
    /// </summary>
    public class Ukryte : Rachunki
    {
        #region Atrybuty

        /// <summary>
        /// These fields hide the base class's private ones, and the overrides below read only
        /// these.
        /// </summary>
        private string logo;
        private string nazwa;

        #endregion

        #region Właściwości Klasy

        /// <summary>
        /// Właściwość zwraca nazwę pliku z obrazą logo mBanku.
        /// </summary>
        public override string Logo { get { return logo; } }
        
        /// <summary>
        /// Właściwość zwraca Nazwę rachunku.
        /// </summary>
        public override string Nazwa { get { return nazwa; } }

        #endregion

        #region Konstruktorya Klasy

        /// <summary>
        /// Tworzy obiekt klasy. Przypisuje wartości atrybutów.
        /// </summary>
        public Ukryte()
        {
            // Ukryte shares mbank.png with Nieznane and differs from it only by name.
            logo = "mbank.png";
            nazwa = "Ukryte";
        }

        #endregion
    }
}
