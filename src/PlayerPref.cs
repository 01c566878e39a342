using UnityEngine;
using LitJson;

/// <summary>
/// A named table of keys, kept in PlayerPrefs as one JSON object under the table's name. Every
/// change is written to PlayerPrefs at once, as PlayerPrefs itself does; Save flushes PlayerPrefs.
/// </summary>
public class PlayerPref
{
    private string table;

    public PlayerPref(string table)
    {
        this.table = table;
    }

    private JsonData Load()
    {
        string json = PlayerPrefs.GetString(table);
        JsonData data = string.IsNullOrEmpty(json) ? new JsonData() : JsonMapper.ToObject(json);
        data.SetJsonType(JsonType.Object);
        return data;
    }

    private void Store(JsonData data)
    {
        PlayerPrefs.SetString(table, data.ToJson());
    }

    /// <summary>
    /// An absent key gives an empty string.
    /// </summary>
    public string GetString(string key)
    {
        JsonData data = Load();
        return data.ContainsKey(key) ? (string)data[key] : string.Empty;
    }

    public void SetString(string key, string value)
    {
        JsonData data = Load();
        data[key] = value;
        Store(data);
    }

    /// <summary>
    /// An absent key gives 0.
    /// </summary>
    public int GetInt(string key)
    {
        JsonData data = Load();
        return data.ContainsKey(key) ? (int)data[key] : 0;
    }

    public void SetInt(string key, int value)
    {
        JsonData data = Load();
        data[key] = value;
        Store(data);
    }

    /// <summary>
    /// Removes every key of this table only.
    /// </summary>
    public void DeleteAll()
    {
        PlayerPrefs.DeleteKey(table);
    }

    public void Save()
    {
        PlayerPrefs.Save();
    }
}
