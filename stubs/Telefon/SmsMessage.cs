// Stand-in for Microsoft.WindowsMobile.PocketOutlook's SmsMessage (outside code that can't be had
// here), with only the members that mSaldo calls. Sending writes the message into the phone's
// SMS store (see MAPI.cs): into Sent, and with RequestDeliveryReport the network's delivery report
// into Inbox.
using System;
using System.IO;

namespace Microsoft.WindowsMobile.PocketOutlook
{
    public class SmsMessage
    {
        readonly string do_kogo, treść;

        public SmsMessage(string to, string body)
        {
            do_kogo = to;
            treść = body;
        }

        public bool RequestDeliveryReport { get; set; }

        public DateTime LastModified { get; private set; }

        public void Send()
        {
            string sms = Path.Combine(Environment.CurrentDirectory, "SMS");
            Zapisz(Path.Combine(sms, "Sent"), do_kogo, treść);
            LastModified = DateTime.Now;
            if (RequestDeliveryReport)
                Zapisz(Path.Combine(sms, "Inbox"), "Centrum SMS", "Wiadomość do " + do_kogo + " została dostarczona.");
        }

        static void Zapisz(string folder, string adres, string tekst)
        {
            File.WriteAllText(Path.Combine(folder, Guid.NewGuid().ToString("N") + ".sms"), adres + "\n" + tekst);
        }
    }
}
