namespace Core.Connectors.Data
{
    public sealed class MailParams
    {
        public MailAttachment[] Attachments { get; set; }

        public string Body { get; set; }

        /// <summary>
        /// Отображаемое имя отправителя.
        /// </summary>
        public string From { get; set; }

        public string[] HiddenRecipients { get; set; }

        public string[] Recipients { get; set; }

        public string Subject { get; set; }
    }
}
