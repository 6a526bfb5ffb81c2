// Stand-in for MAPIdotnet, the phone's message store (outside code that can't be had here), with
// only the members that mSaldo calls. The store is the folder SMS in the current folder
// (device/SMS under stubs/device.sh run): Inbox and Sent. One message is one text file: its first
// line the sender's address, the rest its text; its delivery time is the file's write time.
using System;
using System.IO;
using System.Linq;

namespace MAPIdotnet
{
    public enum TableSortOrder { Ascending, Descending }

    public enum EMessageProperties { PropTableRow }

    public interface IMAPIMessageID { }

    public interface IMAPIContact
    {
        string FullAddress { get; }
    }

    public interface IMAPIMessage
    {
        void PopulateProperties(EMessageProperties właściwości);
        string Subject { get; }
        IMAPIContact Sender { get; }
        IMAPIMessageID MessageID { get; }
        ulong SystemDeliveryTime { get; }
        DateTime LocalDeliveryTime { get; }
    }

    public interface IMAPIFolder
    {
        int NumSubItems { get; }
        void SortMessagesByDeliveryTime(TableSortOrder kolejność);
        IMAPIMessage[] GetNextMessages(int ile);
        void DeleteMessage(IMAPIMessageID id);
    }

    public interface IMAPIFolderID
    {
        IMAPIFolder OpenFolder();
    }

    public interface IMAPIMsgStore
    {
        string DisplayName { get; }
        IMAPIFolderID RootFolder { get; }
        IMAPIFolderID ReceiveFolder { get; }
    }

    public class MAPI
    {
        /// <summary>The phone has one store, "SMS"; its receive folder is Inbox.</summary>
        public IMAPIMsgStore[] MessageStores
        {
            get { return new IMAPIMsgStore[] { new Magazyn(Path.Combine(Environment.CurrentDirectory, "SMS")) }; }
        }
    }

    class Magazyn : IMAPIMsgStore
    {
        readonly string folder;
        public Magazyn(string folder) { this.folder = folder; }
        public string DisplayName { get { return "SMS"; } }
        public IMAPIFolderID RootFolder { get { return new IdentyfikatorFolderu(folder); } }
        public IMAPIFolderID ReceiveFolder { get { return new IdentyfikatorFolderu(Path.Combine(folder, "Inbox")); } }
    }

    class IdentyfikatorFolderu : IMAPIFolderID
    {
        readonly string folder;
        public IdentyfikatorFolderu(string folder) { this.folder = folder; }
        public IMAPIFolder OpenFolder() { return new Folder(folder); }
    }

    /// <summary>An open folder is a table of the messages that were in it when it was opened.</summary>
    class Folder : IMAPIFolder
    {
        FileInfo[] tabela;
        int pozycja;

        public Folder(string folder) { tabela = new DirectoryInfo(folder).GetFiles(); }

        public int NumSubItems { get { return tabela.Length; } }

        public void SortMessagesByDeliveryTime(TableSortOrder kolejność)
        {
            tabela = kolejność == TableSortOrder.Ascending
                ? tabela.OrderBy(f => f.LastWriteTimeUtc).ToArray()
                : tabela.OrderByDescending(f => f.LastWriteTimeUtc).ToArray();
            pozycja = 0;
        }

        public IMAPIMessage[] GetNextMessages(int ile)
        {
            IMAPIMessage[] wynik = tabela.Skip(pozycja).Take(ile).Select(f => (IMAPIMessage)new Wiadomość(f)).ToArray();
            pozycja += wynik.Length;
            return wynik;
        }

        public void DeleteMessage(IMAPIMessageID id)
        {
            string plik = ((Wiadomość)id).Plik.FullName;
            if (!File.Exists(plik))
                throw new FileNotFoundException("Nie ma takiej wiadomości", plik);
            File.Delete(plik);
        }
    }

    class Wiadomość : IMAPIMessage, IMAPIMessageID, IMAPIContact
    {
        public readonly FileInfo Plik;
        string nadawca, treść;

        public Wiadomość(FileInfo plik) { Plik = plik; }

        public void PopulateProperties(EMessageProperties właściwości)
        {
            string[] linie = File.ReadAllText(Plik.FullName).Split(new[] { '\n' }, 2);
            nadawca = linie[0].TrimEnd('\r');
            treść = linie.Length > 1 ? linie[1] : "";
        }

        public string Subject { get { return treść; } }
        public IMAPIContact Sender { get { return this; } }
        public string FullAddress { get { return nadawca; } }
        public IMAPIMessageID MessageID { get { return this; } }
        public ulong SystemDeliveryTime { get { return (ulong)Plik.LastWriteTimeUtc.ToFileTimeUtc(); } }
        public DateTime LocalDeliveryTime { get { return Plik.LastWriteTime; } }
    }
}
