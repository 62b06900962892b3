using System;
using System.IO;
using System.Linq;
using Core.Connectors;
using Core.Connectors.Data;
using Xunit;

namespace Tests.Core
{
    public class MailConnectorTests
    {
        [Fact]
        public void MailWithRecipientsHiddenRecipientsAndAttachmentLandsInPickupDirectory()
        {
            var dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var config = Path.Combine(dir, "mail.config");
            File.WriteAllText(config, $@"<?xml version=""1.0""?>
<configuration><system.net><mailSettings>
  <smtp deliveryMethod=""SpecifiedPickupDirectory"" from=""lab@example.org""><specifiedPickupDirectory pickupDirectoryLocation=""{dir}"" /></smtp>
</mailSettings></system.net></configuration>");

            // MailConnector reads <system.net><mailSettings> of the program's config: a domain of its own gets one.
            var domain = AppDomain.CreateDomain("mail", null, new AppDomainSetup
            {
                ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
                ConfigurationFile = config
            });
            try
            {
                var sender = (MailSender)domain.CreateInstanceAndUnwrap(typeof(MailSender).Assembly.FullName, typeof(MailSender).FullName);
                Assert.Equal("success", sender.Send());
            }
            finally
            {
                AppDomain.Unload(domain);
            }

            var mail = File.ReadAllText(Directory.GetFiles(dir, "*.eml").Single());
            var to = mail.Split('\n').Single(x => x.StartsWith("To:"));
            Assert.Contains("patient@example.org", to);
            Assert.Contains("doctor@example.org", to);
            Assert.DoesNotContain("hidden@example.org", to);
            Assert.Contains("Spermogramma_01.02.2026.pdf", mail);
            Assert.Contains("lab@example.org", mail);
        }

        [Fact]
        public void FailureReachesSentError()
        {
            // No SMTP host is configured for the tests: sending fails, and the failure reaches SentError.
            Assert.NotEqual("success", new MailSender().Send());
        }

        public sealed class MailSender : MarshalByRefObject
        {
            public string Send()
            {
                string result = null;
                MailConnector.SentSuccess = () => result = "success";
                MailConnector.SentError = message => result = "error: " + message;
                MailConnector.SendMail(new MailParams
                {
                    From = "Лаборатория андрологии",
                    Recipients = new[] { "patient@example.org", " doctor@example.org" },
                    HiddenRecipients = new[] { "hidden@example.org" },
                    Subject = "Результаты анализов",
                    Body = "<html>Здравствуйте!</html>",
                    Attachments = new[] { new MailAttachment { Binary = new byte[] { 1, 2, 3 }, ContentType = "application/pdf", Name = "Spermogramma_01.02.2026.pdf" } }
                });

                return result;
            }
        }
    }
}
