/*
 * Abstract base for an account page shown on the panel. Subclasses override Logo and Nazwa with
 * fixed values, while callers set Linia1 and Linia2 to the page's two text lines.
 */
namespace mSaldo
{
    /// <summary>
    /// Abstrakcyjna klasa rachunku.
    /// </summary>
    public abstract class Rachunki
    {
        #region Atrybuty

        private string logo;
        private string nazwa;
        private string linia1;
        private string linia2;
        
        #endregion

        #region Właściwości

        public virtual string Logo
        {
            get { return logo; }
        }

        public virtual string Nazwa
        {
            get { return nazwa; }
        }

        public string Linia1
        {
            get { return linia1; }
            set { linia1 = value; }
        }

        public string Linia2
        {
            get { return linia2; }
            set { linia2 = value; }
        }
        
        #endregion
    }
}
