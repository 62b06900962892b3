using System;
using System.Configuration;
using System.IO;
using System.Net.Configuration;
using System.Net.Mail;
using Core.Connectors.Data;

namespace Core.Connectors
{
    /// <summary>
    /// Отправка писем по SMTP; сервер и адрес отправителя берутся из секции system.net/mailSettings.
    /// </summary>
    public static class MailConnector
    {
        public static Action<string> SentError { get; set; }

        public static Action SentSuccess { get; set; }

        public static void SendMail(MailParams mailParams)
        {
            try
            {
                using (var client = new SmtpClient())
                using (var message = new MailMessage())
                {
                    var settings = ConfigurationManager.GetSection("system.net/mailSettings/smtp") as SmtpSection;
                    if (settings != null)
                    {
                        // Способ доставки задаётся явно: не каждая среда выполнения берёт его из конфигурации сама.
                        client.DeliveryMethod = settings.DeliveryMethod;
                        client.PickupDirectoryLocation = settings.SpecifiedPickupDirectory.PickupDirectoryLocation;
                    }

                    message.From = new MailAddress(settings?.From ?? "lab@localhost", mailParams.From);
                    foreach (var address in mailParams.Recipients ?? new string[0])
                    {
                        message.To.Add(address.Trim());
                    }

                    foreach (var address in mailParams.HiddenRecipients ?? new string[0])
                    {
                        message.Bcc.Add(address.Trim());
                    }

                    message.Subject = mailParams.Subject;
                    message.Body = mailParams.Body;
                    message.IsBodyHtml = true;
                    foreach (var attachment in mailParams.Attachments ?? new MailAttachment[0])
                    {
                        message.Attachments.Add(new Attachment(new MemoryStream(attachment.Binary), attachment.Name, attachment.ContentType));
                    }

                    client.Send(message);
                }

                SentSuccess?.Invoke();
            }
            catch (Exception exception)
            {
                SentError?.Invoke(exception.Message);
            }
        }
    }
}
