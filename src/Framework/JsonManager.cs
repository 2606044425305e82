using LitJson;

/// <summary>
/// JSON to objects and back through LitJson.
/// </summary>
public class JsonManager
{
    public T JsonToObject<T>(string json)
    {
        return JsonMapper.ToObject<T>(json);
    }

    public string ObjectToJson(object obj)
    {
        return JsonMapper.ToJson(obj);
    }
}
