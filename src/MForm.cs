/*
 * Builds a GET URL by appending key=value pairs, with ? before the first pair and & before the
 * others.
 */
using System.Text;

/// <summary>
/// GET 请求的参数表单, ToUString 得到 url?k=v&amp;... (值由调用方转义).
/// </summary>
public class MForm
{
    private readonly StringBuilder m_url;
    private bool m_blHasField;

    public MForm(string url)
    {
        m_url = new StringBuilder(url);
    }

    public void AddField(string key, string value)
    {
        // Example: MForm("base") followed by AddField("a", 1) and AddField("b", 2) gives
        // base?a=1&b=2; keys and values are appended as given.
        m_url.Append(m_blHasField ? '&' : '?').Append(key).Append('=').Append(value);
        m_blHasField = true;
    }

    public void AddField(string key, int value)
    {
        AddField(key, value.ToString());
    }

    public void AddField(string key, float value)
    {
        AddField(key, value.ToString());
    }

    public string ToUString()
    {
        return m_url.ToString();
    }
}
