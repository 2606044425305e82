using System;
using System.Collections;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

/// <summary>
/// HTTP requests run as coroutines: they yield until the answer is in.
/// </summary>
public class NetWorkMamager
{
    private static readonly HttpClient client = new HttpClient();

    /// <summary>
    /// Posts bytes as JSON to url and hands the response text to action.
    /// </summary>
    public IEnumerator PostByString(string url, byte[] bytes, Action<string> action)
    {
        ByteArrayContent content = new ByteArrayContent(bytes);
        content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
        Task<HttpResponseMessage> post = client.PostAsync(url, content);
        while (!post.IsCompleted)
        {
            yield return null;
        }
        Task<string> read = post.Result.Content.ReadAsStringAsync();
        while (!read.IsCompleted)
        {
            yield return null;
        }
        action?.Invoke(read.Result);
    }
}
