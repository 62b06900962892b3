/*
 * Builds an email with one report attachment per analysis, sends it through MailConnector and
 * shows a popup with the outcome. The static constructor registers SentError and SentSuccess as
 * MailConnector's callbacks. SendEmail collects visible recipients from the patient and the doctor
 * and hidden ones from the doctor. It renders the reports and picks the body and sender by the
 * patient's affiliate, then passes everything to MailConnector.SendMail.
 */
namespace WinUI.Utils {
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Analyses;

    using Core.Connectors;
    using Core.Connectors.Data;

    using Dal.Enums;

    using Models.EntityData;

    public static class Emailing {
        #region Constructors and Destructors

        /// <summary>
        /// Runs once, before any Emailing member is first used, so the callbacks are already
        /// assigned when SendEmail first calls SendMail.
        /// </summary>
        static Emailing() {
            MailConnector.SentError = SentError;
            MailConnector.SentSuccess = SentSuccess;
        }

        #endregion
        /// <summary>
        /// A patient whose AffiliateId equals this id gets the first body text and sender name.
        /// Every other patient gets OtherText and MGUName.
        /// </summary>
        private static readonly Guid fenvaNorAffiliateId = ConnectionPresets.FenvaNorAffiliateId;
        const string FenvaNorName = "Клиника \"Alfa\"";
        const string MGUName = "Лаборатория андрологии";
        const string FenvaNorText = @"
<html>
    Здравствуйте!
    <br/><br/>
    <b>Клиника ""Альфа"" сообщает, что результаты Ваших анализов готовы. Файл во вложении.</b>
    <br/><br/>
    Рекомендации от клиники репродуктивного здоровья ""Альфа"":
    <br/><br/>
    <b>Любые отклонения в анализах — это не повод для тревоги, а точка старта для решения вопроса. Правильная расшифровка результатов — ключ к пониманию Вашего здоровья.</b>
    <br/><br/>
    Если Вы заметили отклонения от нормы или Вам необходима экспертная интерпретация, рекомендуем обратиться к врачам клиники ""Альфа"".
    <br/><br/>
    <b>Почему пациенты рекомендуют наших специалистов?</b>
    <br/><br/>
    · <b>Экспертный уровень:</b> Мы не лечим от всех болезней, наша основная специальность — репродуктивное здоровье. Наши врачи помогли 1 720 парам стать родителями естественным путем после неудачных попыток лечения.<br/>
    · <b>Опыт сложных случаев:</b> Мы помогаем в ситуациях, когда другие рекомендуют только ЭКО. И успешно находим пути к естественному зачатию.<br/>
    · <b>Комплексный подход к обоим партнерам:</b> Взаимодействие андрологов и гинекологов. Два специалиста — одна цель: рождение здорового малыша в паре.
    <br/><br/><br/>
    <b>Записаться на консультацию к нашим врачам Вы можете:</b>
    <br/><br/>
    · <b>На сайте: https://clinic.example/</b><br/>
    · <b>По телефону: +70000000000</b>
    <br/><br/>
    Мы работаем ежедневно, без выходных.
    <br/><br/>
    <b>С пожеланиями здоровья и успехов,</b><br/>
    <b>Врачи клиники ""Альфа""</b>
</html>";

        const string OtherText = @"
<html>
    Здравствуйте!
    <br/><br/>
    Отправляем Вам результаты исследований. Ваш адрес электронной почты указан в качестве получателя.
    <br/><br/> 
    Если вы считаете, что получили это письмо по ошибке, просим Вас связаться с нами по телефону: +7 000 000 00 00.
    <br/><br/> 
    Примечание: Лаборатория Андрологии не вправе давать клиническую оценку анализов. Для расшифровки значений необходимо обратиться к врачу.
    <br/><br/> 
    С пожеланиями здоровья и успехов,<br/>
    Клиника Мужского Здоровья<br/>
    Университетский медицинский центр
    <br/><br/>
    +7 (000) 000-00-01
    <br/><br/> 
    https://lab.example/
</html>";

        #region Public Methods and Operators

        public static void SendEmail(AnalysisViewModel[] analyses, PatientModel patient) {
            // An empty array sends nothing, while a null array makes Any throw
            // ArgumentNullException.
            if (!analyses.Any()) {
                return;
            }

            // The patient's and the doctor's addresses go to the visible list, and the doctor's
            // EmailHidden goes to the hidden list. If none of them is set, both lists stay empty
            // and the mail is still passed to SendMail.
            var to = new List<string>();
            var hidden = new List<string>();

            if (!string.IsNullOrWhiteSpace(patient.Email)) {
                to.AddRange(ParseEmail(patient.Email));
            }

            if (patient.Doctor != null && !string.IsNullOrWhiteSpace(patient.Doctor.Email)) {
                to.AddRange(ParseEmail(patient.Doctor.Email));
            }

            if (patient.Doctor != null && !string.IsNullOrWhiteSpace(patient.Doctor.EmailHidden)) {
                hidden.AddRange(ParseEmail(patient.Doctor.EmailHidden));
            }
            // Each analysis renders its own report through CreateReportForEmail. The file is named
            // type_date.extension, using the analysis type and the research creation date in the
            // current culture's short format. Two analyses of the same type from the same date
            // therefore get identical names.
            var attachments = analyses.Select(x => new { Analysis = x, Report = x.CreateReportForEmail() })
                                      .Select(x => new MailAttachment {
                                          Binary = x.Report.Data,
                                          ContentType = x.Report.ContentType,
                                          Name = $@"{x.Analysis.Model.Type}_{x.Analysis.Model.Research.CreationDate.ToShortDateString()}.{x.Report.Extension}"
                                      })
                                      .ToArray();

            // The affiliate check is repeated for Body and From, so the text and the sender always
            // belong to the same branch. The subject embeds the patient through its string
            // conversion.
            var mailParams = new MailParams {
                Attachments = attachments, Body = patient.AffiliateId == fenvaNorAffiliateId ? FenvaNorText : OtherText,
                            From = patient.AffiliateId == fenvaNorAffiliateId ? FenvaNorName : MGUName, Recipients = to.ToArray(),
                HiddenRecipients = hidden.ToArray(),
                Subject = $@"Результаты анализов: {patient}"
            };

            MailConnector.SendMail(mailParams);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Splits on commas and drops empty pieces. Only the whole string is trimmed, so "a, b"
        /// yields "a" and " b" with the leading space kept.
        /// </summary>
        private static List<string> ParseEmail(string value) {
            return value.Trim().Split(new[] {","}, StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        /// <summary>
        /// Called by MailConnector when sending fails; its message is shown as a warning popup.
        /// </summary>
        private static void SentError(string message) {
            PopupMessageManager.Warning(message);
        }

        /// <summary>
        /// Called by MailConnector after a successful send.
        /// </summary>
        private static void SentSuccess() {
            PopupMessageManager.Info("Результаты анализов успешно отправлены");
        }

        #endregion
    }
}
