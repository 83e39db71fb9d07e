/*
 * Sends request objects to game servers with UnityWebRequest and passes the reply text to a
 * callback. SendThenReceive reads the request class's server, method and route attributes, maps
 * the server type to a base URL, and serializes the request to JSON. A coroutine on the runner
 * from Transmitter wraps that JSON in a PlainTextRequestDTO encoded by CryptographyHandler and
 * sends it. SetWebSiteDictionary, SetCoroutineRunner and CryptographyHandler.CreateInstance must
 * run before the first send.
 */
using UnityEngine;
using UnityEngine.Networking;

using Newtonsoft.Json;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;

using EvtaRio.Library.Cryptography;

namespace EvtaRio.Library.DataTransmission
{
    public class HTTPHandler : Transmitter
    {
        /// <summary>
        /// Timeout in seconds for each attempt; a timeout is detected afterwards by comparing the
        /// error text with REQUEST_TIMEOUT.
        /// </summary>
        private const int MAX_BEARABLE_SECONDS = 8;
        private Dictionary<int, string> webSiteDictionary;
        /// <summary>
        /// When true, a timed-out request starts again with the same data and no limit on attempts;
        /// when false, a timeout calls RequestTimeoutCallback.
        /// </summary>
        private bool isResendForever;
        private const string REQUEST_TIMEOUT = "Request timeout";
        public Action RequestTimeoutCallback;

        public void SetWebSiteDictionary(Dictionary<int, string> pWebSiteDictionary)
        {
            this.webSiteDictionary = pWebSiteDictionary;
        }

        public void SetResendSetting(bool pIsResendForever)
        {
            isResendForever = pIsResendForever;
        }

        /// <summary>
        /// The attribute and URL lookups throw on the calling frame, before anything is sent.
        /// </summary>
        public override void SendThenReceive(object pRequest, Action<string> pReceivedCallback)
        {
            var site = GetWebSite(pRequest);
            var requestData = JsonConvert.SerializeObject(pRequest);
            Debug.Log(string.Format("Request Data: {0}", requestData));
            var httpMethod = GetHTTPMethod(pRequest);
            var routeTemplate = GetRouteTemplate(pRequest);
            var api = GetAPIRoute(site, routeTemplate);
            
            coroutineRunner.StartCoroutine(Request(api, httpMethod, requestData, pReceivedCallback));
        }

        /// <summary>
        /// Polls once per frame until done; each retry builds a fresh DTO from the original plain
        /// JSON, so the encoding is applied to the raw JSON each time.
        /// </summary>
        private IEnumerator Request(string pUri, HTTPMethodType pMethod, string pRequestData, Action<string> pReceivedCallback)
        {
            var requestDTO = new PlainTextRequestDTO(pRequestData);
            
            using (UnityWebRequest request = CreateWebRequest(pUri, pMethod, requestDTO))
            {
                request.SendWebRequest();

                while (!request.isDone)
                {
                    yield return null;
                }

                if (IsResponseTimeout(request))
                {
                    if (isResendForever)
                    {                        
                        Debug.Log("[Timeout] Resend again.");
                        coroutineRunner.StartCoroutine(Request(pUri, pMethod, pRequestData, pReceivedCallback));
                    }
                    else if (RequestTimeoutCallback != null)
                    {
                        RequestTimeoutCallback();
                    }
                }
                else
                {
                    Response(request, pReceivedCallback);
                }
            }
        }

        /// <summary>
        /// POST sends the serialized DTO as a UTF-8 JSON body; GET puts it, escaped, into the request
        /// query parameter, as route?request={"Message":"..."}; other methods throw
        /// NotSupportedException.
        /// </summary>
        private UnityWebRequest CreateWebRequest(string pUri, HTTPMethodType pMethod, PlainTextRequestDTO pTextRequestDTO)
        {
            UnityWebRequest request = null;
            switch (pMethod)
            {
                case HTTPMethodType.POST:

                    request = new UnityWebRequest(pUri, HTTPMethodType.POST.ToString());
                    byte[] jsonToSend = new System.Text.UTF8Encoding().GetBytes(pTextRequestDTO.Serialize());
                    request.uploadHandler = new UploadHandlerRaw(jsonToSend);
                    request.downloadHandler = new DownloadHandlerBuffer();
                    request.SetRequestHeader("Content-Type", "application/json");

                    break;
                case HTTPMethodType.GET:

                    string uri = string.Format("{0}?request={1}", pUri, Uri.EscapeDataString(pTextRequestDTO.Serialize()));
                    request = UnityWebRequest.Get(uri);

                    break;
                default:
                    throw new NotSupportedException();
            }
            request.timeout = MAX_BEARABLE_SECONDS;            
            return request;
        }

        /// <summary>
        /// Failed replies are logged in IsResponseSuccessfully and dropped, so the callback runs
        /// only for a 200 reply.
        /// </summary>
        private void Response(UnityWebRequest pSentRequest, Action<string> pReceivedCallback)
        {
            if (!IsResponseSuccessfully(pSentRequest))
            {
                return;
            }

            string responseText = pSentRequest.downloadHandler.text;
            Debug.Log(string.Format("Response Data: {0}", responseText));            

            if (pReceivedCallback != null)
            {
                pReceivedCallback(responseText);
            }
        }

        private bool IsResponseTimeout(UnityWebRequest pSentRequest)
        {
            if(pSentRequest.error ==  REQUEST_TIMEOUT)
            {                
                return true;
            }

            return false;
        }

        private bool IsResponseSuccessfully(UnityWebRequest pSentRequest)
        {            
            if (pSentRequest.isNetworkError)
            {
                Debug.LogError(string.Format("An error was encountered during the WebRequest.\nWeb Error: {0}\nResponse Code: {1}"
                    , pSentRequest.error, pSentRequest.responseCode));
                return false;
            }
            
            // Any status other than 200, including 204, counts as a failure.
            if (pSentRequest.responseCode != (long)HttpStatusCode.OK)
            {
                var statusCode = (HttpStatusCode)pSentRequest.responseCode;
                Debug.LogError(string.Format("HTTP Error ({0}: {1})", pSentRequest.responseCode, statusCode));
                return false;
            }            

            return true;
        }

        private string GetWebSite(object pRequest)
        {
            int businessType = (int)GetBusinessType(pRequest);
            return GetWebSite(businessType);
        }

        /// <summary>
        /// Throws ArgumentException when the server type has no entry or an empty URL.
        /// </summary>
        public string GetWebSite(int pBusinessType)
        {
            if(!webSiteDictionary.ContainsKey(pBusinessType))
            {
                throw new ArgumentException(string.Format("Can't found business type [{0}] related API", pBusinessType));
            }

            if(string.IsNullOrEmpty(webSiteDictionary[pBusinessType]))
            {
                throw new ArgumentException(string.Format("Business [{0}] API URL Shuold Not Be Null Or Empty", pBusinessType));
            }

            return webSiteDictionary[pBusinessType];
        }

        private static ServerType GetBusinessType(object pRequest)
        {
            var attribute = CustomAttributeHelper.GetAttribute<ServerAttribute>(pRequest);
            return attribute.Type;
        }        

        private static HTTPMethodType GetHTTPMethod(object pRequest)
        {
            var attribute = CustomAttributeHelper.GetAttribute<HTTPMethodAttribute>(pRequest);
            return attribute.Method;
        }

        private static string GetRouteTemplate(object pRequest)
        {
            var attribute = CustomAttributeHelper.GetAttribute<RouteAttribute>(pRequest);
            return attribute.Template;
        }

        /// <summary>
        /// Standard URI resolution: a base ending in /api/ with route login gives .../api/login, a
        /// base ending in /api gives .../login, and a route starting with / replaces the base path.
        /// </summary>
        private static string GetAPIRoute(string pWebSite, string pRouteTemplate)
        {
            Uri baseUri = new Uri(pWebSite);
            Uri relativeUri = new Uri(baseUri, pRouteTemplate);
            return relativeUri.ToString();
        }
    }
}
