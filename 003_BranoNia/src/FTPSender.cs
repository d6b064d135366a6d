using System;
using System.Net;
using System.IO;
using BranoNia;
using System.Security;

namespace BranoNia
{
    class FTPSender
    {
        /// <summary>
        /// Creates the URI.
        /// </summary>
        /// <param name="aHost">a host.</param>
        /// <param name="aPort">a port.</param>
        /// <param name="aUsername">a username.</param>
        /// <param name="aPassword">a password.</param>
        /// <returns></returns>
        public Uri CreateUri(string aHost, int aPort, string aUsername, string aPassword)
        {
            UriBuilder theUriBuilder = new UriBuilder(Uri.UriSchemeFtp, aHost, aPort);
            theUriBuilder.UserName = aUsername;
            // The credentials are placed in the URI user-info, and FtpWebRequest reads them from
            // there.
            theUriBuilder.Password = aPassword;
            return theUriBuilder.Uri;
        }

        /// <summary>
        /// Sends the file to.
        /// </summary>
        /// <param name="aServerUri">a server URI.</param>
        /// <param name="aFilename">a filename.</param>
        /// <returns></returns>
        public bool SendFileTo(Uri aServerUri, string aFilename, string aPath)
        {
            // Progress uses four steps in total, and each stage below advances it by one.
            Program.UpdateProcess(-1, -1);
            Program.UpdateCurrent(1, 4);

            Program.Report(BranoNia.Resources.SR.SendingFiles);

            try
            {
                // Only ftp URIs are accepted; any other scheme returns false without a request
                // being sent.
                if (aServerUri.Scheme != Uri.UriSchemeFtp)
                {
                    return false;
                }

                FileInfo theFileInfo = new System.IO.FileInfo(aFilename);
                UriBuilder theUriBuilder = new UriBuilder(aServerUri);

                // The upload path is rebuilt from the root, so any path already in aServerUri is
                // ignored.
                theUriBuilder.Path = "/";

                if (string.IsNullOrEmpty(aPath) == false)
                {
                    // the given path will be assumed to be a multi folder structure, 
                    // we have to resolve the path as we may be trying to create a folder whose parent hasn't been created
                    ResolvePath(aServerUri, aPath);
                    // For example, a path of a/b with report.zip gives /a/b/report.zip.
                    theUriBuilder.Path = theUriBuilder.Path + aPath + "/";
                }
                
                theUriBuilder.Path += theFileInfo.Name;

                // The whole file is read into memory so ContentLength can be set exactly.
                byte[] thefileDataBytes = File.ReadAllBytes(aFilename);
                Program.UpdateCurrent(-1, -1);

                FtpWebRequest theRequest = WebRequest.Create(theUriBuilder.Uri) as FtpWebRequest;
                theRequest.ContentLength = thefileDataBytes.Length;
                theRequest.Method = WebRequestMethods.Ftp.UploadFile;
                theRequest.UseBinary = true;

                Stream theFileStream = theRequest.GetRequestStream();
                theFileStream.Write(thefileDataBytes, 0, thefileDataBytes.Length);
                theFileStream.Close();
                Program.UpdateCurrent(-1, -1);

                FtpWebResponse theResponse = theRequest.GetResponse() as FtpWebResponse;
                theResponse.Close();
                Program.UpdateCurrent(-1, -1);

                return true;
            }
            catch (SecurityException e)
            {
                Program.Report(e.ToString());
                return false;
            }
        }

        /// <summary>
        ///  resolved the relative path specified into a multi folder structure and attempts to create folders as necessary
        /// </summary>
        /// <param name="aServerUri"></param>
        /// <param name="aPath"></param>
        private void ResolvePath(Uri aServerUri, string aPath)
        {
            aPath = aPath.Replace('\\', '/');
            // For example, x\y gives the folders /x/ and then /x/y/. A leading or doubled
            // separator produces an empty segment and a double slash.
            string[] theFolderList = aPath.Split('/');
            string thePath = "/";
            foreach(string theFolderName in theFolderList)
            {
                thePath = thePath + theFolderName + "/";
                // Failures are ignored, and any later missing folder shows up when the upload
                // itself fails.
                CreateFolder(aServerUri, thePath);
            }
        }

        /// <summary>
        /// Creates a folder with the specified URI.
        /// </summary>
        /// <param name="aUri"></param>
        /// <returns></returns>
        private bool CreateFolder(Uri aServerUri, string aFolderName)
        {
            try
            {
                UriBuilder theUriBuilder = new UriBuilder(aServerUri);
                theUriBuilder.Path = aFolderName;

                FtpWebRequest theRequest = WebRequest.Create(theUriBuilder.Uri) as FtpWebRequest;
                theRequest.Method = WebRequestMethods.Ftp.MakeDirectory;
                FtpWebResponse theResponse = theRequest.GetResponse() as FtpWebResponse;

                theResponse.Close();

                return true;
            }
            catch (WebException e)
            {
                // In this case the response code is unavailable, so the call is treated as a
                // failure.
                if (e.Status == WebExceptionStatus.UnknownError)
                {
                    // likely indicates a timeout
                    return false;
                }

                if (e.Status == WebExceptionStatus.ProtocolError)
                {
                    FtpWebResponse theResponse = (e.Response) as FtpWebResponse;
                    if (theResponse == null)
                    {
                        return false;
                    }

                    // Both branches return true, so every FTP protocol error, including 521
                    // "already exists", counts as success.
                    if (theResponse.StatusCode == (FtpStatusCode)521)
                    {
                        // this is presumabley the 521 status error indicating the directory already exists
                        // we don't want to log this
                        return true;
                    }
                    else
                    {
                        // anyother type of error is probably ok in this case, our intent is to create the folder
                        // either it exists, or it doesn't and we want it to be created
                        return true;
                    }
                }

                return false;
            }
            catch (SystemException e)
            {
                Program.Report(e.ToString());
                return false;
            }
        }
    }
}
