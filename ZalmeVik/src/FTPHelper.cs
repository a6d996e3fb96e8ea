/*
 * Wraps FtpWebRequest calls that check for a directory on an FTP server, create it, and upload a
 * file into it, each using the user and password from an FTPSettingsData. FTPUploadHelper calls
 * them in order: the existence check, creation when the directory is missing, then the upload of
 * one file into that directory.
 */
using System;
using System.IO;
using System.Net;
using System.Windows;

namespace ZalmeVik
{
    public class FTPHelper
    {
        //To check whether the directory is existing or not
        public bool FTPDirectoryExists(string ftpURL,FTPSettingsData ftpSettingsData)
        {
            try
            {
                FtpWebRequest Request = (FtpWebRequest)WebRequest.Create(ftpURL);
                Request.Method = WebRequestMethods.Ftp.ListDirectory;
                Request.Credentials = new NetworkCredential(ftpSettingsData.FTPUser,ftpSettingsData.FTPPWD);
                // Listing succeeds only if the directory exists and the credentials are accepted,
                // so getting a response means true.
                FtpWebResponse Response =(FtpWebResponse)Request.GetResponse();
                Response.Close();
                return true;
            }
            catch (WebException x)
            {
                FtpWebResponse Response = x.Response as FtpWebResponse;
                // Any WebException yields false, whether it is a missing directory or a failure
                // with no FTP response at all, and the caller then attempts creation.
                if (Response == null || Response.StatusCode == FtpStatusCode.ActionNotTakenFileUnavailable)
                    return false;
                Response.Close();
                return false;
            }
        }

        //To create the directory
        public bool FTPDirectoryCreation(string ftpURL, FTPSettingsData ftpSettingsData)
        {
            try
            {
                FtpWebRequest ftpRequest = (FtpWebRequest)WebRequest.Create(ftpURL);
                ftpRequest.Method = WebRequestMethods.Ftp.MakeDirectory;
                ftpRequest.Credentials = new NetworkCredential(ftpSettingsData.FTPUser, ftpSettingsData.FTPPWD);
                // A failed MakeDirectory, for example because the directory already exists, is
                // swallowed here.
                try
                {
                    FtpWebResponse response = (FtpWebResponse)ftpRequest.GetResponse();
                    response.Close();
                }
                catch (Exception ex)
                {
                    //Directory exist
                }                           
            }
            catch (Exception ex)
            {

            }
            // Returns false in every path, and FTPUploadHelper ignores the result.
            return false;
        }
        
        //To progress the file upload
        public bool FTPUploadProcess(string ftpURL, string fName, string zippathKey,FTPSettingsData ftpSettingsData)
        {
            try
            {
                // Get the object used to communicate with the server.
                FtpWebRequest request = (FtpWebRequest)WebRequest.Create(ftpURL + "/" + fName);
                request.Method = WebRequestMethods.Ftp.UploadFile;
                request.Credentials = new NetworkCredential(ftpSettingsData.FTPUser, ftpSettingsData.FTPPWD);
                
                //To upload backup file
                byte[] fileContents = File.ReadAllBytes(zippathKey);
                request.ContentLength = fileContents.Length;
                Stream requestStream = request.GetRequestStream();
                requestStream.Write(fileContents, 0, fileContents.Length);
                requestStream.Close();
                return true;
            }
            catch (Exception ex)
            {
                // Any exception reaches FTPFileUploadProcess, which catches and logs it.
                throw;
            }
            return false;
        }
    }
}
