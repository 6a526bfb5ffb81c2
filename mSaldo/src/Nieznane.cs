namespace mSaldo
{
    /// <summary>
    /// Klasa przedstawiająca rachunek z błędem.
    /// </summary>
    public class Nieznane : Rachunki
    {
        #region Atrybuty

        /// <summary>
        /// The unknown account uses the generic mbank.png logo.
        /// </summary>
        private string logo = "mbank.png";
        /// <summary>
        /// The name is a single space, not an empty string.
        /// </summary>
        private string nazwa = " ";

        #endregion

        #region Właściwości Klasy

        /// <summary>
        /// Zwraca nozwę pliku z obrazem logo banku.
        /// </summary>
        public override string Logo { get { return logo; } }
        
        /// <summary>
        /// Zwraca pustą nazwę, ponieważ rachunek jest nieznany.
        /// </summary>
        public override string Nazwa { get { return nazwa; } }
        
        #endregion

        #region Konstruktory Klasy

        /// <summary>
        /// Tworzy obiekt klasy.
        /// </summary>
        public Nieznane()
        {

        }

        #endregion
    }
}
