/*
 * Sends HTTP requests and returns the whole response body as a UTF-8 string. Each getData overload
 * creates a request, lets sendData set the method and, for anything but GET, write the parameters
 * as a form-encoded body, then hands the response to receiveData, which reads and closes it. An
 * error status raises a WebException from GetResponse.
 */
using System.IO;
using System.Net;
using System.Collections;
using System.Text;
using System;

namespace wellavio
{
    public class HttpService
    {
        /// <summary>
        /// 发送HTTP请求支持POST和GET方式
        /// </summary>
        public static String HTTP_METHOD_POST = "POST";
        public static String HTTP_METHOD_GET = "GET";

        /// <summary>
        /// 以默认的4种方式发送和接收请求信息
        /// </summary>
        /// <param name="url">请求的URL</param>
        /// <returns></returns>
        public string getData(String url)
        {
            // No body is written, so the request goes out with the default method, GET.
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            return receiveData(response);
        }

        /// <summary>
        /// 以默认4种方式传入hashtable参数发送和接收请求信息
        /// 不建议用于发送二进制数据
        /// </summary>
        /// <param name="url">请求的URL</param>
        /// <returns></returns>
        public string getData(String url, Hashtable paramsht)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.KeepAlive = true;  //提高交互速度
            // Always POST here; the parameters travel in the body.
            sendData(request, HTTP_METHOD_POST, paramsht);
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            return receiveData(response);
        }

        /// <summary>
        /// 以指定方式，传入hashtable参数发送和接收请求信息
        /// 建议使用POST方式发送数据
        /// 不建议用于发送二进制数据
        /// </summary>
        /// <param name="url">请求的URL</param>
        /// <returns></returns>
        public string getData(String url, String type, Hashtable paramsht)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            // type is used as given; only the exact string "GET" skips the body.
            sendData(request, type, paramsht);
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            return receiveData(response);
        }

        /// <summary>
        /// 以指定方式发送指定数据的请求到指定HTTP连接实例.
        /// </summary>
        /// <param name="request">HTTP连接</param>
        /// <param name="type">发送的方式,如POST或GET</param>
        /// <param name="paramsht">发送的数据</param>
        private void sendData(HttpWebRequest request, String type, Hashtable paramsht)
        {
            request.Method = type;
            // GET cannot carry a body, so it goes out with none.
            if (type == HTTP_METHOD_GET)
                return;
            // With an empty table the body stays empty and ContentLength is 0; a null table throws
            // NullReferenceException at Count.
            String postData = "";
            if (paramsht.Count > 0)
            {
                IDictionaryEnumerator paramsEnum = paramsht.GetEnumerator();
                // Hashtable order is not fixed, so {a:"1 2", b:"x"} gives a=1+2&b=x or b=x&a=1+2.
                while (paramsEnum.MoveNext())
                {
                    // Keys and values are URL-encoded, so '&', '=' or '+' inside them stay data.
                    postData += WebUtility.UrlEncode(paramsEnum.Key.ToString()) + "=" + WebUtility.UrlEncode(paramsEnum.Value.ToString()) + "&";
                }
                // Drops the trailing "&" left by the loop.
                postData = postData.Substring(0, postData.Length - 1);
            }
            byte[] byteArray = new UTF8Encoding().GetBytes(postData);
            request.ContentType = "application/x-www-form-urlencoded;charset=UTF-8";
            // ContentLength is the byte count of the UTF-8 body and is set before the request
            // stream is opened.
            request.ContentLength = byteArray.Length;
            Stream reqStream = null;
            try
            {
                reqStream = request.GetRequestStream();
                reqStream.Write(byteArray, 0, byteArray.Length);
            }
            finally
            {
                if (reqStream != null)
                    reqStream.Close();
            }
        }

        /// <summary>
        /// 从HTTP响应中获得响应的信息
        /// </summary>
        /// <param name="response">HTTP响应</param>
        /// <returns>响应的信息</returns>
        private String receiveData(HttpWebResponse response)
        {
            Stream responseStream = response.GetResponseStream();
            // The body is decoded as UTF-8 whatever charset the response declares.
            StreamReader readStream = new StreamReader(responseStream, Encoding.UTF8);

            String result = "";

            try
            {
                result = readStream.ReadToEnd();
            }
            finally
            {
                // Both the response and the reader are closed, also when reading fails.
                if (response != null)
                    response.Close();
                if (readStream != null)
                    readStream.Close();
            }

            return result;
        }

    }

}
