namespace a
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Net.Mail;
    using System.Net.Mime;
    using System.Text;
    using B;
    using log4net;
    #endregion

    /// <summary>
    /// Sends mail over SMTP with the mail settings of the service.
    /// </summary>
    public static class Mailer
    {
        private static readonly ILog s_Log = LogManager.GetLogger(typeof(Mailer));

        /// <summary>
        /// The settings the SMTP server, its login, the sender and the operator's address come
        /// from; the service logic hands them on.
        /// </summary>
        public static SettingsStore Settings { get; set; }

        /// <summary>
        /// Mails an error message to the operator when mail is on; false when nothing was sent.
        /// </summary>
        public static bool NotifyOperator(string p_Message)
        {
            SettingsStore l_Settings = Settings;
            if (l_Settings == null || !l_Settings.UseMail || string.IsNullOrEmpty(l_Settings.MailTo))
            {
                return false;
            }
            MailBody l_Body = new MailBody();
            l_Body.SetText(p_Message);
            return Send(l_Settings.MailTo, l_Settings.MailFrom, l_Settings.SettingsDisplayName, l_Body, (List<string>)null, false);
        }

        /// <summary>
        /// Sends a mail with one attached file.
        /// </summary>
        public static bool Send(string p_To, string p_From, string p_Subject, MailBody p_Body, string p_Attachment, bool p_Inline)
        {
            return Send(p_To, p_From, p_Subject, p_Body, new List<string> { p_Attachment }, p_Inline);
        }

        /// <summary>
        /// Sends a mail with its text and HTML bodies and the attached files, shown inline when
        /// asked; false when it could not be sent.
        /// </summary>
        public static bool Send(string p_To, string p_From, string p_Subject, MailBody p_Body, List<string> p_Attachments, bool p_Inline)
        {
            SettingsStore l_Settings = Settings;
            try
            {
                using (MailMessage l_Mail = new MailMessage())
                using (SmtpClient l_Client = new SmtpClient(l_Settings.SmtpHost, l_Settings.SmtpPort))
                {
                    l_Mail.From = new MailAddress(p_From);
                    l_Mail.To.Add(p_To);
                    l_Mail.Subject = p_Subject;
                    l_Mail.SubjectEncoding = Encoding.UTF8;
                    if (p_Body.Text != null)
                    {
                        l_Mail.AlternateViews.Add(AlternateView.CreateAlternateViewFromString(p_Body.Text, Encoding.UTF8, MediaTypeNames.Text.Plain));
                    }
                    if (p_Body.Html != null)
                    {
                        l_Mail.AlternateViews.Add(AlternateView.CreateAlternateViewFromString(p_Body.Html, Encoding.UTF8, MediaTypeNames.Text.Html));
                    }
                    foreach (string l_Path in p_Attachments ?? new List<string>())
                    {
                        bool l_Png = string.Equals(Path.GetExtension(l_Path), ".png", StringComparison.OrdinalIgnoreCase);
                        Attachment l_Attachment = new Attachment(l_Path, l_Png ? MediaTypeNames.Image.Png : MediaTypeNames.Application.Octet);
                        l_Attachment.ContentDisposition.Inline = p_Inline;
                        l_Attachment.ContentId = Path.GetFileName(l_Path);
                        l_Mail.Attachments.Add(l_Attachment);
                    }
                    if (!string.IsNullOrEmpty(l_Settings.SmtpUserName))
                    {
                        // A login goes over TLS, as the manager's test mail sends it.
                        l_Client.EnableSsl = true;
                        l_Client.Credentials = new NetworkCredential(l_Settings.SmtpUserName, l_Settings.SmtpPassword);
                    }
                    l_Client.Send(l_Mail);
                }
                return true;
            }
            catch (Exception l_ex)
            {
                s_Log.Error(l_ex.Message);
                return false;
            }
        }
    }

    /// <summary>
    /// The text and HTML bodies of a mail.
    /// </summary>
    public class MailBody
    {
        internal string Text { get; private set; }

        internal string Html { get; private set; }

        public void SetText(string p_Text)
        {
            Text = p_Text;
        }

        public void SetHtml(string p_Html)
        {
            Html = p_Html;
        }
    }

    /// <summary>
    /// A query of the access-control database failed.
    /// </summary>
    public class QueryException : Exception
    {
        public QueryException(string message) : base(message)
        {
        }
    }
}
