// Stand-in for Redemption's SafeMailItem, not the product: it reads the sender of the Outlook stand-in's
// MailItem that is handed to it as Item.
namespace Redemption
{
    public class SafeMailItem
    {
        public object Item { get; set; }

        private Outlook.MailItem Mail => (Outlook.MailItem)Item;

        public string SenderEmailAddress => Mail.SenderEmailAddress;
        public string SenderName => Mail.SenderName;
    }
}
