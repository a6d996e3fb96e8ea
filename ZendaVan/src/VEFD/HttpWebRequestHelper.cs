/*
 * Posts a request body to the fiscal endpoint and returns a success flag plus an out
 * VEFDResponseData. The request is sent as UTF-8 with no proxy, and it carries the API key and
 * terminal id from the settings as headers. The reply's status code, status text and body are
 * copied into the result whether the server accepts or rejects the request. Every failure path
 * shows an error box and returns false, so callers only need the flag and the filled response
 * object.
 */
using GarlaRex;
using System;
using System.Text;
using System.Net;
using System.IO;
using TalleTor.LandevelEnums;

namespace ZendaVan.VEFD
{
    public class HttpWebRequestHelper
    {
        /// <summary>
        /// Returns true only for an HTTP 200 reply. respData is created first, so the caller gets a
        /// non-null object even when an exception ends the call early.
        /// </summary>
        public bool HttpWebRequestProcess(VEFDConstantData vefdSettings, string baseURL, string body, out VEFDResponseData respData)
        {
            respData = new VEFDResponseData();

            try
            {
                var httpWebRequest = (HttpWebRequest)WebRequest.Create(baseURL);
                httpWebRequest.Headers.Add("X-Api-Key", vefdSettings.X_Api_Key);
                httpWebRequest.Headers.Add("Terminal-Id", vefdSettings.Terminal_Id);
                httpWebRequest.ContentType = vefdSettings.Content_Type;
                httpWebRequest.Method = "POST";
                httpWebRequest.AllowAutoRedirect = true;
                // A null proxy sends the request straight to the host instead of through a system
                // proxy.
                httpWebRequest.Proxy = null;

                byte[] byteArray = Encoding.UTF8.GetBytes(body);

                // Failures while connecting or writing the body go to the outer catch, because
                // this code sits outside the inner try.
                Stream dataStream = httpWebRequest.GetRequestStream();
                dataStream.Write(byteArray, 0, byteArray.Length);
                dataStream.Close();

                try
                {
                    using (var response = httpWebRequest.GetResponse())
                    {
                        var httpResponse = (HttpWebResponse)response;

                        using (Stream responseStream = httpResponse.GetResponseStream())
                        using (StreamReader sr2 = new StreamReader(responseStream))
                        {
                            string responseData = sr2.ReadToEnd();

                            //Extended Response Message
                            respData.InvResponseCode = (int)httpResponse.StatusCode;
                            respData.InvResponseDesc = httpResponse.StatusDescription;
                            respData.InvResponse = responseData;
                        }

                        // Other success codes, such as 201, still fill respData but fall through
                        // to return false.
                        if (httpResponse.StatusCode == HttpStatusCode.OK)
                        {
                            return true;
                        }
                    }
                }
                catch (WebException we)
                {
                    // GetResponse throws for 4xx and 5xx replies, and ProtocolError marks those.
                    // The server's error body is then read, so it can be logged and shown like a
                    // normal reply.
                    if (we.Status == WebExceptionStatus.ProtocolError)
                    {
                        // HttpWebResponse : Retrieving the server exception response
                        var httpResponse = we.Response as HttpWebResponse;
                        if (httpResponse != null)
                        {
                            // Get Stream
                            using (Stream stream = httpResponse.GetResponseStream())
                            {
                                using (var reader = new StreamReader(stream))
                                {
                                    string responseData = reader.ReadToEnd();

                                    //Extended Response Message
                                    respData.InvResponseCode = (int)httpResponse.StatusCode;
                                    respData.InvResponseDesc = httpResponse.StatusDescription;
                                    respData.InvResponse = responseData;

                                    GarlaRex.MSGHelper mgsHelper = new GarlaRex.MSGHelper();
                                    mgsHelper.MessageBox(MessageType.Error, we.Message + Environment.NewLine + respData.InvResponse);
                                }
                            }
                        }
                        else
                        {
                            respData.InvResponseDesc = we.Message;

                            GarlaRex.MSGHelper mgsHelper = new GarlaRex.MSGHelper();
                            mgsHelper.MessageBox(MessageType.Error, we.Message);
                        }
                    }
                    else
                    {
                        // Timeouts, name lookup failures and dropped connections arrive here with
                        // no response, so only the exception text is kept.
                        respData.InvResponseDesc = we.Message;

                        GarlaRex.MSGHelper mgsHelper = new GarlaRex.MSGHelper();
                        mgsHelper.MessageBox(MessageType.Error, we.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                respData.InvResponseDesc = ex.Message;

                GarlaRex.MSGHelper mgsHelper = new GarlaRex.MSGHelper();
                mgsHelper.MessageBox(MessageType.Error, ex.Message);
            }

            return false;
        }
    }

}
