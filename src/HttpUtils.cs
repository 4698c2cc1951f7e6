/*
 * Synchronous HTTP calls to the game's API that return the response body. HttpGet appends the
 * content to the url as a query string. HttpPost sends the content as a form
 * (application/x-www-form-urlencoded) and HttpPostByJson sends it as application/json, unless a
 * content type is given. A failed request or a non-success status throws; the callers catch it.
 */
using System.IO;
using System.Net.Http;
using System.Text;

public class HttpUtils
{
    private static readonly HttpClient client = new HttpClient();

    public static string HttpGet(string url, string content, string contentType)
    {
        if (!string.IsNullOrEmpty(content))
        {
            url = url + "?" + content;
        }
        return Send(new HttpRequestMessage(HttpMethod.Get, url));
    }

    public static string HttpPost(string url, string content, string contentType)
    {
        return Post(url, content, string.IsNullOrEmpty(contentType) ? "application/x-www-form-urlencoded" : contentType);
    }

    public static string HttpPostByJson(string url, string json, string contentType)
    {
        return Post(url, json, string.IsNullOrEmpty(contentType) ? "application/json" : contentType);
    }

    private static string Post(string url, string content, string contentType)
    {
        HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, url);
        request.Content = new StringContent(content ?? "", Encoding.UTF8, contentType);
        return Send(request);
    }

    private static string Send(HttpRequestMessage request)
    {
        using (HttpResponseMessage response = client.Send(request))
        {
            response.EnsureSuccessStatusCode();
            using (StreamReader reader = new StreamReader(response.Content.ReadAsStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
