/*
 * Polls and controls one networked streaming device over HTTPS with JSON request bodies, and
 * reports results through public fields and events. Init stores the address and credentials, fills
 * the status-code table, prepares a heartbeat GET and starts a timer that polls it. GetData,
 * ChangeVideoStream, ChangeAudioStream and RebootDevice each log in first, keep the returned
 * Set-Cookie value and send it as a Cookie header on the requests that follow. Results land in
 * public fields before an Update event is raised; failures put text in Error and raise
 * UpdateError. The gnProcessing flag is set around requests, and Heartbeat checks it to skip a
 * poll.
 */
using System;
using System.Collections.Generic;
using Crestron.SimplSharp;
using Crestron.SimplSharp.Net.Https;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace ConvertIP
{
    /// <summary>
    /// Each instance serves one device. Init has to run before the other methods, because it
    /// supplies the address used in every URL and the table used to describe failed status codes.
    /// </summary>
    public class MatroxCIP
    {
        /// <summary>
        /// Shared by every request the class sends. Dispatch returns the response directly, so each
        /// call blocks its caller until the device answers or the call throws. Peer and host
        /// verification are switched on in Init.
        /// </summary>
        private Crestron.SimplSharp.Net.Https.HttpsClient socketClient = new Crestron.SimplSharp.Net.Https.HttpsClient();
        /// <summary>
        /// Built once in Init and reused on every timer tick, so the heartbeat target changes only
        /// when Init runs again.
        /// </summary>
        private Crestron.SimplSharp.Net.Https.HttpsClientRequest heartbeatRequest = new Crestron.SimplSharp.Net.Https.HttpsClientRequest();
        /// <summary>
        /// Filled by CreateCodeDict and used to turn a non-200 reply into Error text such as
        /// "401-Unauthorized". A code missing from the table makes the lookup throw
        /// KeyNotFoundException, and the general catch of the calling method then reports that
        /// exception's message instead.
        /// </summary>
        private Dictionary<int, string> StatusCodes = new Dictionary<int, string>();
        /// <summary>
        /// None of these events is checked for null before it is raised. Without a handler, raising
        /// one throws NullReferenceException, which the request methods catch and end without
        /// further reporting.
        /// </summary>
        public event EventHandler UpdateOnline;
        public event EventHandler UpdateDevice;
        public event EventHandler UpdateVideoStream;
        public event EventHandler UpdateAudioStream;
        public event EventHandler UpdateError;

        /// <summary>
        /// Holds the text of the most recent failure: "code-description", an exception message, or
        /// a fixed message from one of the public operations.
        /// </summary>
        public string Error;
        /// <summary>
        /// Set to 1 when the last heartbeat got a 200 reply and 0 otherwise. It is read by
        /// UpdateOnline handlers.
        /// </summary>
        public short gnOnline;
        /// <summary>
        /// True while a request method is running. Heartbeat does not poll while it is set.
        /// </summary>
        private bool gnProcessing;
        public string gsIPAddress;
        private string gsUsername;
        private string gsPassword;
        /// <summary>
        /// Raw Set-Cookie header value from the last successful Login. It is sent back unchanged as
        /// the Cookie header, so every request that uses it depends on an earlier Login.
        /// </summary>
        private string gsCookie;
        /// <summary>
        /// Converted from the isRX boolean in the device caps reply: 1 for true, 0 for false.
        /// </summary>
        public short nDeviceType;
        public string sVideoStream;
        /// <summary>
        /// 1 or 0, converted from the "enable" boolean of the video stream settings.
        /// </summary>
        public short nVideoStreamEnabled;
        public string sAudioStream;
        /// <summary>
        /// 1 or 0, converted from the "enable" boolean of the audio stream settings.
        /// </summary>
        public short nAudioStreamEnabled;
        public CTimer InitHeartbeat;

        /// <summary>
        /// Clears the table before adding. Without that, a second Init would make Add throw
        /// ArgumentException on the first duplicate key.
        /// </summary>
        public void CreateCodeDict()
        {
            StatusCodes.Clear();
            StatusCodes.Add(100, "Continue");
            StatusCodes.Add(101, "Switching protocols");
            StatusCodes.Add(102, "Processing");
            StatusCodes.Add(103, "Early Hints");
            StatusCodes.Add(200, "OK");
            StatusCodes.Add(201, "Created");
            StatusCodes.Add(202, "Accepted");
            StatusCodes.Add(203, "Non-Authoritative Information");
            StatusCodes.Add(204, "No Content");
            StatusCodes.Add(205, "Reset Content");
            StatusCodes.Add(206, "Partial Content");
            StatusCodes.Add(207, "Multi-Status");
            StatusCodes.Add(208, "Already Reported");
            StatusCodes.Add(226, "IM Used");
            StatusCodes.Add(300, "Multiple Choices");
            StatusCodes.Add(301, "Moved Permanently");
            StatusCodes.Add(302, "Found");
            StatusCodes.Add(303, "See Other");
            StatusCodes.Add(304, "Not Modified");
            StatusCodes.Add(305, "Use Proxy");
            StatusCodes.Add(306, "Switch Proxy");
            StatusCodes.Add(307, "Temporary Redirect");
            StatusCodes.Add(308, "Permanent Redirect");
            StatusCodes.Add(400, "Bad Request");
            StatusCodes.Add(401, "Unauthorized");
            StatusCodes.Add(402, "Payment Required");
            StatusCodes.Add(403, "Forbidden");
            StatusCodes.Add(404, "Not Found");
            StatusCodes.Add(405, "Method Not Allowed");
            StatusCodes.Add(406, "Not Acceptable");
            StatusCodes.Add(407, "Proxy Authentication Required");
            StatusCodes.Add(408, "Request Timeout");
            StatusCodes.Add(409, "Conflict");
            StatusCodes.Add(410, "Gone");
            StatusCodes.Add(411, "Length Required");
            StatusCodes.Add(412, "Precondition Failed");
            StatusCodes.Add(413, "Payload Too Large");
            StatusCodes.Add(414, "URI Too Long");
            StatusCodes.Add(415, "Unsupported Media Type");
            StatusCodes.Add(416, "Range Not Satisfiable");
            StatusCodes.Add(417, "Expectation Failed");
            StatusCodes.Add(418, "Im a Teapot");
            StatusCodes.Add(421, "Misdirected Request");
            StatusCodes.Add(422, "Unprocessable Entity");
            StatusCodes.Add(423, "Locked");
            StatusCodes.Add(424, "Failed Dependency");
            StatusCodes.Add(425, "Too Early");
            StatusCodes.Add(426, "Upgrade Required");
            StatusCodes.Add(428, "Precondition Required");
            StatusCodes.Add(429, "Too Many Requests");
            StatusCodes.Add(431, "Request Header Fields Too Large");
            StatusCodes.Add(451, "Unavailable For Legal Reasons");
            StatusCodes.Add(500, "Internal Server Error");
            StatusCodes.Add(501, "Not Implemented");
            StatusCodes.Add(502, "Bad Gateway");
            StatusCodes.Add(503, "Service Unavailable");
            StatusCodes.Add(504, "Gateway Timeout");
            StatusCodes.Add(505, "HTTP Version Not Supported");
            StatusCodes.Add(506, "Variant Also Negotiates");
            StatusCodes.Add(507, "Insufficient Storage");
            StatusCodes.Add(508, "Loop Detected");
            StatusCodes.Add(510, "Not Extended");
            StatusCodes.Add(511, "Network Authentication Required");
        }

        public void Init(string sIPAddress, string sUsername, string sPassword)
        {
            gsIPAddress = sIPAddress;
            gsUsername = sUsername;
            gsPassword = sPassword;

            // Fills the status-code table before any request can fail and need a description for
            // its code.
            CreateCodeDict();

            // Starts with the flag cleared so that the first timer tick is not skipped.
            gnProcessing = false;

            socketClient.PeerVerification = true;
            socketClient.HostVerification = true;

            string uri = string.Format("https://{0}/api/version", gsIPAddress);
            heartbeatRequest.Url.Parse(uri);
            heartbeatRequest.RequestType = Crestron.SimplSharp.Net.Https.RequestType.Get;

            // A repeated Init disposes the old timer before creating a new one, so only one
            // polling schedule stays active. The first tick comes after 5000 ms, then one every
            // 15000 ms.
            if (InitHeartbeat == null)
            {
                InitHeartbeat = new CTimer(Heartbeat, null, 5000, 15000);
            }
            else
            {
                InitHeartbeat.Dispose();
                InitHeartbeat = new CTimer(Heartbeat, null, 5000, 15000);
            }

        }

        /// <summary>
        /// Called by the timer. While a request method has gnProcessing set, the tick does nothing
        /// and raises no event. Otherwise it polls and reports the result through UpdateOnline.
        /// </summary>
        public void Heartbeat(object obj)
        {
            try
            {
                if (!gnProcessing)
                {
                    GetHeartbeat();
                    UpdateOnline(this, new EventArgs());
                }

            }
            catch
            {
                // Reached when something in the try block throws. GetHeartbeat handles its own
                // exceptions, so this covers the UpdateOnline call. It forces the offline value
                // and raises the event again.
                gnOnline = 0;
                UpdateOnline(this, new EventArgs());
            }
        }

        /// <summary>
        /// Sets gnOnline to 0 first, so every outcome other than a 200 reply leaves the device
        /// marked offline. For example, a 401 reply or a timeout both give 0.
        /// </summary>
        private void GetHeartbeat()
        {
            gnOnline = 0;
            try
            {
                Crestron.SimplSharp.Net.Https.HttpsClientResponse resp = socketClient.Dispatch(heartbeatRequest);

                if (resp.Code == 200)
                {
                    gnOnline = 1;
                }
            }
            catch (TimeoutException)
            {
                gnOnline = 0;
            }
            catch (NullReferenceException e) { }
            catch (Exception e)
            {
                gnOnline = 0;
            }

        }

        /// <summary>
        /// Posts the credentials as JSON and returns true only on a 200 reply, after storing the
        /// session cookie. Other replies set Error and raise UpdateError, then return false.
        /// </summary>
        private bool Login()
        {
            Crestron.SimplSharp.Net.Https.HttpsClientRequest request = new Crestron.SimplSharp.Net.Https.HttpsClientRequest();

            string uri = string.Format("https://{0}/user/login", gsIPAddress, gsUsername, gsPassword);
            request.Url.Parse(uri);
            request.RequestType = Crestron.SimplSharp.Net.Https.RequestType.Post;

            request.Header.SetHeaderValue("Content-Type", "application/json");



            var json = new JObject();

            json["username"] = gsUsername;
            json["password"] = gsPassword;
            json["closeExistingSessions"] = true;

            // With username "u" and password "p", the body is
            // {"username":"u","password":"p","closeExistingSessions":true}.
            request.ContentString = JsonConvert.SerializeObject(json);

            try
            {
                gnProcessing = true;

                Crestron.SimplSharp.Net.Https.HttpsClientResponse resp = socketClient.Dispatch(request);

                if (resp.Code == 200)
                {
                    // The whole header value is kept as one string and later sent back as the
                    // Cookie header.
                    gsCookie = resp.Header.GetHeaderValue("Set-Cookie");

                    return true;
                }
                else
                {
                    // For example, a 403 reply gives Error = "403-Forbidden".
                    Error = resp.Code + "-" + StatusCodes[resp.Code];
                    UpdateError(this, new EventArgs());
                }
                return false;
            }
            catch (NullReferenceException e) { return false; }
            catch (Exception e)
            {
                // Covers transport failures and status codes missing from the table.
                Error = e.Message;
                UpdateError(this, new EventArgs());
                return false;
            }
            finally
            {
                // Runs on every exit, including the return statements, so the flag is cleared when
                // Login returns to its caller.
                gnProcessing = false;
            }


        }

        /// <summary>
        /// Logs in, reads the device capabilities and, if they contain isRX, fills nDeviceType and
        /// both stream fields. The stream reads raise UpdateVideoStream and UpdateAudioStream
        /// before UpdateDevice is raised.
        /// </summary>
        public void GetData()
        {
            gnProcessing = true; // Lock while doing login

            Crestron.SimplSharp.Net.Https.HttpsClientRequest request = new Crestron.SimplSharp.Net.Https.HttpsClientRequest();
            try
            {
                if (Login())
                {
                    string uri = string.Format("https://{0}/device/caps", gsIPAddress);
                    request.Url.Parse(uri);
                    request.RequestType = Crestron.SimplSharp.Net.Https.RequestType.Get;
                    

                    // Reuses the cookie that the Login call just above stored.
                    Crestron.SimplSharp.Net.Https.HttpsHeader header = new Crestron.SimplSharp.Net.Https.HttpsHeader("Cookie", gsCookie);

                    request.Header.AddHeader(header);

                    Crestron.SimplSharp.Net.Https.HttpsClientResponse resp = socketClient.Dispatch(request);

                    if (resp.Code == 200)
                    {
                        // JObject.Parse throws on a body that is not a JSON object. The general
                        // catch turns that into Error text.
                        JObject job = JObject.Parse(resp.ContentString);
                        if (job != null)
                        {
                            // When isRX is absent, no field changes and no event is raised, not
                            // even UpdateError.
                            if (job["isRX"] != null)
                            {
                                // The bool cast throws if isRX is not a JSON boolean. The
                                // exception is reported through the general catch.
                                nDeviceType = Convert.ToInt16((bool)job["isRX"]);
                                // Each of these calls sets and clears gnProcessing itself and
                                // reuses the same cookie.
                                GetVideoStreamData();
                                GetAudioStreamData();
                                UpdateDevice(this, new EventArgs());
                            }
                        }
                    }
                    else
                    {
                        Error = resp.Code + "-" + StatusCodes[resp.Code];
                        UpdateError(this, new EventArgs());

                    }
                }
                else
                {
                    // If Login already failed on a status code, UpdateError has fired once with
                    // that code. This raises it a second time with generic text, which replaces
                    // the code in Error.
                    Error = "GetData command Failed";
                    UpdateError(this, new EventArgs());
                }
            }
            catch (NullReferenceException e) { }
            catch (Exception e)
            {
                Error = e.Message;
                UpdateError(this, new EventArgs());
            }
            finally { gnProcessing = false; }
        }

        /// <summary>
        /// Does not log in, so it relies on gsCookie from a preceding Login. GetData and
        /// ChangeVideoStream both call it after logging in.
        /// </summary>
        private void GetVideoStreamData()
        {
            gnProcessing = true;

            Crestron.SimplSharp.Net.Https.HttpsClientRequest request = new Crestron.SimplSharp.Net.Https.HttpsClientRequest();

            


            try
            {
                string uri = string.Format("https://{0}/device/settings/streams/video/0", gsIPAddress);
                request.Url.Parse(uri);
                request.RequestType = Crestron.SimplSharp.Net.Https.RequestType.Get;                

                Crestron.SimplSharp.Net.Https.HttpsHeader header = new Crestron.SimplSharp.Net.Https.HttpsHeader("Cookie", gsCookie);

                request.Header.AddHeader(header);

                Crestron.SimplSharp.Net.Https.HttpsClientResponse resp = socketClient.Dispatch(request);

                if (resp.Code == 200)
                {
                    JObject job = JObject.Parse(resp.ContentString);
                    if (job != null)
                    {
                        // A missing key keeps the previous field value. UpdateVideoStream is still
                        // raised whenever the body parsed.
                        if (job["sdpUrl"] != null)
                        {
                            sVideoStream = (string)job["sdpUrl"];
                        }
                        if (job["enable"] != null)
                        {
                            nVideoStreamEnabled = Convert.ToInt16((bool)job["enable"]);
                        }

                        UpdateVideoStream(this, new EventArgs());
                    }
                }
                else
                {
                    Error = resp.Code + "-" + StatusCodes[resp.Code];
                    UpdateError(this, new EventArgs());
                }
                
            }
            catch (NullReferenceException e) { }
            catch (Exception e)
            {
                Error = e.Message;
                UpdateError(this, new EventArgs());
            }
            finally { gnProcessing = false; }
        }

        /// <summary>
        /// Same flow as GetVideoStreamData, against the audio stream path and fields.
        /// </summary>
        private void GetAudioStreamData()
        {
            gnProcessing = true;

            Crestron.SimplSharp.Net.Https.HttpsClientRequest request = new Crestron.SimplSharp.Net.Https.HttpsClientRequest();
            try
            {
                string uri = string.Format("https://{0}/device/settings/streams/audio/0", gsIPAddress);
                request.Url.Parse(uri);
                request.RequestType = Crestron.SimplSharp.Net.Https.RequestType.Get;

                Crestron.SimplSharp.Net.Https.HttpsHeader header = new Crestron.SimplSharp.Net.Https.HttpsHeader("Cookie", gsCookie);

                request.Header.AddHeader(header);

                Crestron.SimplSharp.Net.Https.HttpsClientResponse resp = socketClient.Dispatch(request);

                if (resp.Code == 200)
                {
                    JObject job = JObject.Parse(resp.ContentString);
                    if (job != null)
                    {
                        // A missing key keeps the previous value of sAudioStream or
                        // nAudioStreamEnabled.
                        if (job["sdpUrl"] != null)
                        {
                            sAudioStream = (string)job["sdpUrl"];
                        }
                        if (job["enable"] != null)
                        {
                            nAudioStreamEnabled = Convert.ToInt16((bool)job["enable"]);
                        }

                        // Raised whenever the body parsed, whether or not any field changed.
                        UpdateAudioStream(this, new EventArgs());
                    }
                }
                else
                {
                    Error = resp.Code + "-" + StatusCodes[resp.Code];
                    UpdateError(this, new EventArgs());
                }

            }
            catch (NullReferenceException e) { }
            catch (Exception e)
            {
                Error = e.Message;
                UpdateError(this, new EventArgs());
            }
            finally { gnProcessing = false; }
        }


        /// <summary>
        /// Posts enable true, isRedundancyEnabled false and connectionMode "sdp" to the master
        /// stream settings. It logs in nowhere, so it uses the current cookie, and it raises an
        /// event only on failure.
        /// </summary>
        public void SetMasterStreamtoSDP()
        {
            gnProcessing = true;

            Crestron.SimplSharp.Net.Https.HttpsClientRequest request = new Crestron.SimplSharp.Net.Https.HttpsClientRequest();
            try
            {
                string uri = string.Format("https://{0}/device/settings/streams/master", gsIPAddress);
                request.Url.Parse(uri);
                request.RequestType = Crestron.SimplSharp.Net.Https.RequestType.Post;
                request.Header.SetHeaderValue("Content-Type", "application/json");

                Crestron.SimplSharp.Net.Https.HttpsHeader header = new Crestron.SimplSharp.Net.Https.HttpsHeader("Cookie", gsCookie);

                request.Header.AddHeader(header);

                var json = new JObject();

                json["enable"] = true;
                json["isRedundancyEnabled"] = false;
                json["connectionMode"] = "sdp";

                request.ContentString = JsonConvert.SerializeObject(json);

                Crestron.SimplSharp.Net.Https.HttpsClientResponse resp = socketClient.Dispatch(request);


                // A 200 reply produces no event. Only other codes are reported.
                if (resp.Code != 200)
                {
                    Error = resp.Code + "-" + StatusCodes[resp.Code];
                    UpdateError(this, new EventArgs());
                }

            }
            catch (NullReferenceException e) { }
            catch (Exception e)
            {
                Error = e.Message;
                UpdateError(this, new EventArgs());
            }
            finally { gnProcessing = false; }
        }


        /// <summary>
        /// Logs in, then posts new video stream settings built from sData. A value longer than one
        /// character enables the stream with that value as sdpUrl. A value of length 0 or 1, such
        /// as "" or "0", disables the stream and sends an empty sdpUrl.
        /// </summary>
        public void ChangeVideoStream(string sData)
        {
            gnProcessing = true; // Lock while doing login


            Crestron.SimplSharp.Net.Https.HttpsClientRequest request = new Crestron.SimplSharp.Net.Https.HttpsClientRequest();
            try
            {
                if (Login())
                {
                    string uri = string.Format("https://{0}/device/settings/streams/video/0", gsIPAddress);
                    request.Url.Parse(uri);
                    request.RequestType = Crestron.SimplSharp.Net.Https.RequestType.Post;
                    request.Header.SetHeaderValue("Content-Type", "application/json");

                    Crestron.SimplSharp.Net.Https.HttpsHeader header = new Crestron.SimplSharp.Net.Https.HttpsHeader("Cookie", gsCookie);

                    request.Header.AddHeader(header);

                    var json = new JObject();

                    // A null sData throws NullReferenceException here, which ends in the
                    // NullReferenceException catch without setting Error.
                    if (sData.Length > 1)
                    {
                        json["enable"] = true;
                        json["sdpUrl"] = sData;
                    }
                    else
                    {
                        json["enable"] = false;
                        json["sdpUrl"] = "";
                    }

                    request.ContentString = JsonConvert.SerializeObject(json);
                    
                    Crestron.SimplSharp.Net.Https.HttpsClientResponse resp = socketClient.Dispatch(request);


                    // On success, the master stream is switched to sdp, then the video settings
                    // are read back. UpdateVideoStream therefore reports the values the device now
                    // holds, not the values that were sent.
                    if (resp.Code == 200)
                    {
                        SetMasterStreamtoSDP();
                        GetVideoStreamData();
                    }
                    else
                    {
                        Error = resp.Code + "-" + StatusCodes[resp.Code];
                        UpdateError(this, new EventArgs());
                    }
                }
                else
                {
                    // Raised after any Login failure, so a status-code error from Login is
                    // followed by this generic one.
                    Error = "Change Video Stream Data Failed";
                    UpdateError(this, new EventArgs());
                }
            }
            catch (NullReferenceException e) { }
            catch (Exception e)
            {
                Error = e.Message;
                UpdateError(this, new EventArgs());
            }
            finally
            {
                gnProcessing = false;


            }
        }

        /// <summary>
        /// Same flow as ChangeVideoStream, using the audio stream path and re-reading the audio
        /// settings on success.
        /// </summary>
        public void ChangeAudioStream(string sData)
        {
            gnProcessing = true; // Lock while doing login


            Crestron.SimplSharp.Net.Https.HttpsClientRequest request = new Crestron.SimplSharp.Net.Https.HttpsClientRequest();
            try
            {
                if (Login())
                {
                    string uri = string.Format("https://{0}/device/settings/streams/audio/0", gsIPAddress);
                    request.Url.Parse(uri);
                    request.RequestType = Crestron.SimplSharp.Net.Https.RequestType.Post;
                    request.Header.SetHeaderValue("Content-Type", "application/json");

                    Crestron.SimplSharp.Net.Https.HttpsHeader header = new Crestron.SimplSharp.Net.Https.HttpsHeader("Cookie", gsCookie);

                    request.Header.AddHeader(header);

                    var json = new JObject();

                    // Values longer than one character enable the stream with sData as its URL.
                    // Shorter values send enable false with an empty sdpUrl.
                    if (sData.Length > 1)
                    {
                        json["enable"] = true;
                        json["sdpUrl"] = sData;
                    }
                    else
                    {
                        json["enable"] = false;
                        json["sdpUrl"] = "";
                    }

                    request.ContentString = JsonConvert.SerializeObject(json);

                    Crestron.SimplSharp.Net.Https.HttpsClientResponse resp = socketClient.Dispatch(request);


                    if (resp.Code == 200)
                    {
                        // The master stream is set before the audio settings are re-read, matching
                        // the order used for video.
                        SetMasterStreamtoSDP();
                        GetAudioStreamData();
                    }
                    else
                    {
                        Error = resp.Code + "-" + StatusCodes[resp.Code];
                        UpdateError(this, new EventArgs());
                    }
                }
                else
                {
                    Error = "Change Audio Stream Data Failed";
                    UpdateError(this, new EventArgs());
                }
            }
            catch (NullReferenceException e) { }
            catch (Exception e)
            {
                Error = e.Message;
                UpdateError(this, new EventArgs());
            }
            finally
            {
                gnProcessing = false;


            }
        }

        /// <summary>
        /// Logs in, then posts the reboot request with maintenanceMode false. Success raises no
        /// event. Only a failed login, a non-200 reply or an exception sets Error and raises
        /// UpdateError.
        /// </summary>
        public void RebootDevice()
        {
            gnProcessing = true; // Lock while doing login


            Crestron.SimplSharp.Net.Https.HttpsClientRequest request = new Crestron.SimplSharp.Net.Https.HttpsClientRequest();
            try
            {
                if (Login())
                {
                    string uri = string.Format("https://{0}/device/reboot", gsIPAddress);
                    request.Url.Parse(uri);
                    request.RequestType = Crestron.SimplSharp.Net.Https.RequestType.Post;
                    request.Header.SetHeaderValue("Content-Type", "application/json");

                    Crestron.SimplSharp.Net.Https.HttpsHeader header = new Crestron.SimplSharp.Net.Https.HttpsHeader("Cookie", gsCookie);

                    request.Header.AddHeader(header);

                    var json = new JObject();

                    // Serialized as {"maintenanceMode":false}.
                    json["maintenanceMode"] = false;
                    
                    request.ContentString = JsonConvert.SerializeObject(json);

                    Crestron.SimplSharp.Net.Https.HttpsClientResponse resp = socketClient.Dispatch(request);


                    // Reports any reply other than 200, described through the status-code table.
                    if (resp.Code != 200)
                    {
                        Error = resp.Code + "-" + StatusCodes[resp.Code];
                        UpdateError(this, new EventArgs());
                    }
                }
                else
                {
                    Error = "Reboot Device Failed";
                    UpdateError(this, new EventArgs());
                }
            }
            catch (NullReferenceException e) { }
            catch (Exception e)
            {
                Error = e.Message;
                UpdateError(this, new EventArgs());
            }
            finally
            {
                gnProcessing = false;


            }
        }
    }

}
