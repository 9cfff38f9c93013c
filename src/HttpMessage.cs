/// <summary>
/// 请求结果: success is what the callers go by; DorteviaResultInfo's handlers set both flags.
/// </summary>
public class HttpMessage
{
    public bool success { get; private set; }
    public bool parseSucc { get; private set; }

    public void IsParseSucc(bool isSucc)
    {
        parseSucc = isSucc;
    }

    public void SetResult(bool isSucc)
    {
        success = isSucc;
    }
}

/// <summary>
/// 一次 HTTP 请求的回复: data is the reply body, code the HTTP status, type the list or record
/// type that was asked for, msg the server's message or the error text.
/// </summary>
public class HttpResult : HttpMessage
{
    public string data;
    public int code;
    public int type;
    public string msg = string.Empty;

    public HttpResult(string data, int code, int type)
    {
        this.data = data;
        this.code = code;
        this.type = type;
    }

    public void SetError(string error)
    {
        msg = error;
    }

    public void SetMessage(string message)
    {
        msg = message;
    }
}
