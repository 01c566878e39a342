// Stand-in for JSONObject, the third-party Unity JSON class, together with the query-string
// helpers the project added to it (ToWWW*); not the library. An ordered JSON object whose fields
// are strings or integers, printed as JSON text or as "key=value&..." for requests. Only the
// members the game scripts call.
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

public class JSONObject
{
    enum Kind { Object, String, Number }

    readonly Kind kind;
    readonly string str;
    readonly long number;

    /// <summary>Field names in the order they were added; a name added twice appears twice.</summary>
    public List<string> keys = new List<string>();
    readonly List<JSONObject> list = new List<JSONObject>();

    /// <summary>An empty JSON object.</summary>
    public JSONObject()
    {
        kind = Kind.Object;
    }

    JSONObject(string value)
    {
        kind = Kind.String;
        str = value;
    }

    JSONObject(long value)
    {
        kind = Kind.Number;
        number = value;
    }

    public void AddField(string name, string value)
    {
        Add(name, new JSONObject(value));
    }

    public void AddField(string name, int value)
    {
        Add(name, new JSONObject(value));
    }

    public void AddField(string name, long value)
    {
        Add(name, new JSONObject(value));
    }

    void Add(string name, JSONObject value)
    {
        keys.Add(name);
        list.Add(value);
    }

    /// <summary>The first field of that name, or null when there is none.</summary>
    public JSONObject this[string name]
    {
        get
        {
            int index = keys.IndexOf(name);
            return index < 0 ? null : list[index];
        }
    }

    /// <summary>"k1=v1&amp;k2=v2" in the order added, values as they are (the text that gets signed).</summary>
    public string ToWWWGetString()
    {
        return Join(false);
    }

    /// <summary>As ToWWWGetString, with each value URL-escaped.</summary>
    public string ToWWWGetEscapeString()
    {
        return Join(true);
    }

    /// <summary>The form body "k1=v1&amp;k2=v2", values URL-escaped when escape is true.</summary>
    public string ToWWWPostString(bool escape)
    {
        return Join(escape);
    }

    string Join(bool escape)
    {
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < keys.Count; i++)
        {
            if (i > 0)
                sb.Append('&');
            string value = list[i].Text();
            sb.Append(keys[i]).Append('=').Append(escape ? WWW.EscapeURL(value) : value);
        }
        return sb.ToString();
    }

    // The value as it goes into a query: a string without quotes, a number in digits.
    string Text()
    {
        switch (kind)
        {
            case Kind.String: return str;
            case Kind.Number: return number.ToString(CultureInfo.InvariantCulture);
            default: return ToString();
        }
    }

    /// <summary>The value as JSON text: {"k":"v","n":1}, "v" or 1.</summary>
    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();
        Print(sb);
        return sb.ToString();
    }

    void Print(StringBuilder sb)
    {
        switch (kind)
        {
            case Kind.String:
                Quote(sb, str);
                break;
            case Kind.Number:
                sb.Append(number.ToString(CultureInfo.InvariantCulture));
                break;
            default:
                sb.Append('{');
                for (int i = 0; i < keys.Count; i++)
                {
                    if (i > 0)
                        sb.Append(',');
                    Quote(sb, keys[i]);
                    sb.Append(':');
                    list[i].Print(sb);
                }
                sb.Append('}');
                break;
        }
    }

    static void Quote(StringBuilder sb, string s)
    {
        if (s == null)
        {
            sb.Append("null");
            return;
        }
        sb.Append('"');
        foreach (char c in s)
        {
            switch (c)
            {
                case '"': sb.Append("\\\""); break;
                case '\\': sb.Append("\\\\"); break;
                case '\b': sb.Append("\\b"); break;
                case '\f': sb.Append("\\f"); break;
                case '\n': sb.Append("\\n"); break;
                case '\r': sb.Append("\\r"); break;
                case '\t': sb.Append("\\t"); break;
                default:
                    if (c < ' ')
                        sb.Append("\\u").Append(((int)c).ToString("x4"));
                    else
                        sb.Append(c);
                    break;
            }
        }
        sb.Append('"');
    }
}
