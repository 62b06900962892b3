namespace Core.Connectors.Data
{
    public sealed class MailAttachment
    {
        public byte[] Binary { get; set; }

        public string ContentType { get; set; }

        public string Name { get; set; }
    }
}
