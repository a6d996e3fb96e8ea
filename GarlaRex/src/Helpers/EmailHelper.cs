using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Mail;


namespace GarlaRex.Helpers
{
    /// <summary>
    /// This is to get user selected details in e-mail view.
    /// </summary>
    public class EmailHelper
    {
        MSGHelper msh;

        /// <summary>
        /// This is the constructor to initialize nuclear objects
        /// </summary>
        public EmailHelper()
        {
            msh = new MSGHelper();
        }

        /// <summary>
        /// This is to send a mail with given data via the given smtp server.
        /// </summary>
        /// <param name="smtp">smtp server</param>
        /// <param name="portNo">port no for given smtp server.For gmail 587</param>
        /// <param name="fromMail">sender's mail id</param>
        /// <param name="password">sender's mail password</param>
        /// <param name="toMail">receiver's mail id</param>
        /// <param name="cc">cc mail id</param>
        /// <param name="bcc">bcc mail id</param>
        /// <param name="subject">given mail subject</param>
        /// <param name="body">given mail body</param>
        /// <param name="filePathList">attachment file paths list</param>
        /// <returns>true or false based on whether the mail has successfully sent or not</returns>
        public bool SendingMail(string smtp, int portNo, string fromMail, string password, string toMail, string cc, string bcc, string subject, string body, List<string> filePathList)
        {
            MailMessage mail = new MailMessage(fromMail, toMail, subject, body);
            mail.IsBodyHtml = false;
            // cc and bcc may each hold a comma-separated address list, which
            // MailAddressCollection.Add accepts.
            if (!string.IsNullOrEmpty(cc))
            {
                mail.CC.Add(cc);
            }
            if (!string.IsNullOrEmpty(bcc))
            {
                mail.Bcc.Add(bcc);
            }
            // A null list throws here, before any send is tried. A missing file throws from the
            // Attachment constructor.
            try
            {
                foreach (string path in filePathList)
                {
                    mail.Attachments.Add(new System.Net.Mail.Attachment(path));
                }
            }
            catch
            {
                mail.Dispose();
                throw;
            }
            NetworkCredential loginInfo;
            SmtpClient smtpClient;
            loginInfo = new NetworkCredential(fromMail, password);
            smtpClient = new SmtpClient(smtp, portNo);
            try
            {
                // SSL is always enabled for these three host names. Any other host gets it
                // whenever a password is sent, so the login never goes in plain text.
                if (smtp == "smtp.gmail.com" || smtp == "smtp.live.com" || smtp == "smtp.mail.yahoo.com")
                {
                    smtpClient.EnableSsl = true;
                    smtpClient.UseDefaultCredentials = false;
                }
                else
                {
                    smtpClient.EnableSsl = !string.IsNullOrEmpty(password);
                    // UseDefaultCredentials = true clears Credentials, but loginInfo is assigned
                    // afterwards, so the given login is still used.
                    smtpClient.UseDefaultCredentials = true;
                }
                try
                {
                    // Each nesting level maps the failure to its own message. Send errors are
                    // reported as an authentication problem, or as a sign-in prompt when the text
                    // matches.
                    smtpClient.Credentials = loginInfo;
                    try
                    {
                        smtpClient.Send(mail);                       
                        return true;
                    }
                    catch (Exception ex)
                    {
                        if (ex.Message.Contains("To continue sending messages, please sign in to your account"))
                        {
                            msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Please Login Your Mail Account.");
                        }
                        else
                        {
                            msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Please authenticate your mail account, we can't send a mail.");
                        }
                    }
                }
                catch
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Invalid Sender MailId or Password.");
                }
            }
            catch
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Internet Connection is not available,we can't send a mail.");
            }
            finally
            {
                mail.Dispose();
            }
            // Every failure path ends here after its message has been shown.
            return false;
        }

    }
}
