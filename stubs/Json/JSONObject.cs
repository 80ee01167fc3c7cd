// Stand-in for the JSON plugin the game uses: a small parser and builder. An object holds its
// keys and values in two parallel lists, an array its values in `list`.
using System;
using System.Collections;
using System.Globalization;
using System.Text;

/// <summary>A JSON value: object, array, string, number, bool or null.</summary>
public class JSONObject
{
    public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

    public Type type = Type.NULL;
    /// <summary>Values of an object (beside <see cref="keys"/>) or of an array.</summary>
    public ArrayList list = new ArrayList();
    /// <summary>Keys of an object, in order.</summary>
    public ArrayList keys = new ArrayList();
    public string str;
    public double n;
    public bool b;

    public JSONObject() { }

    /// <summary>Parses JSON text; text that is not JSON gives a NULL value.</summary>
    public JSONObject(string text)
    {
        try
        {
            string t = text ?? "";
            int i = 0;
            Parse(t, ref i, this);
            Space(t, ref i);
            if (i != t.Length) throw new FormatException("text after the value");
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogError("JSONObject: not JSON (" + e.Message + "): " + text);
            type = Type.NULL; list = new ArrayList(); keys = new ArrayList();
        }
    }

    public static JSONObject StringType(string value)
    {
        return new JSONObject { type = Type.STRING, str = value };
    }

    /// <summary>The value as JSON text.</summary>
    public string print()
    {
        StringBuilder sb = new StringBuilder();
        Write(sb);
        return sb.ToString();
    }

    public override string ToString() { return print(); }

    void Write(StringBuilder sb)
    {
        switch (type)
        {
            case Type.STRING: Quote(sb, str); break;
            case Type.NUMBER: sb.Append(n.ToString("R", CultureInfo.InvariantCulture)); break;
            case Type.BOOL: sb.Append(b ? "true" : "false"); break;
            case Type.ARRAY:
                sb.Append('[');
                for (int i = 0; i < list.Count; i++) { if (i > 0) sb.Append(','); Item(sb, list[i]); }
                sb.Append(']');
                break;
            case Type.OBJECT:
                sb.Append('{');
                for (int i = 0; i < list.Count; i++)
                {
                    if (i > 0) sb.Append(',');
                    Quote(sb, keys[i] as string); sb.Append(':'); Item(sb, list[i]);
                }
                sb.Append('}');
                break;
            default: sb.Append("null"); break;
        }
    }

    static void Item(StringBuilder sb, object o)
    {
        if (o is JSONObject j) j.Write(sb); else if (o == null) sb.Append("null"); else Quote(sb, o.ToString());
    }

    static void Quote(StringBuilder sb, string s)
    {
        sb.Append('"');
        foreach (char c in s ?? "")
        {
            if (c == '"' || c == '\\') sb.Append('\\').Append(c);
            else if (c == '\n') sb.Append("\\n");
            else if (c == '\r') sb.Append("\\r");
            else if (c == '\t') sb.Append("\\t");
            else if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
            else sb.Append(c);
        }
        sb.Append('"');
    }

    static void Space(string t, ref int i) { while (i < t.Length && char.IsWhiteSpace(t[i])) i++; }

    static void Expect(string t, ref int i, char c)
    {
        Space(t, ref i);
        if (i >= t.Length || t[i] != c) throw new FormatException("'" + c + "' expected at " + i);
        i++;
    }

    static void Parse(string t, ref int i, JSONObject into)
    {
        Space(t, ref i);
        if (i >= t.Length) throw new FormatException("value expected at " + i);
        char c = t[i];
        if (c == '{')
        {
            into.type = Type.OBJECT; i++; Space(t, ref i);
            if (i < t.Length && t[i] == '}') { i++; return; }
            while (true)
            {
                Space(t, ref i);
                into.keys.Add(ReadString(t, ref i));
                Expect(t, ref i, ':');
                JSONObject v = new JSONObject(); Parse(t, ref i, v); into.list.Add(v);
                Space(t, ref i);
                if (i < t.Length && t[i] == ',') { i++; continue; }
                Expect(t, ref i, '}'); return;
            }
        }
        if (c == '[')
        {
            into.type = Type.ARRAY; i++; Space(t, ref i);
            if (i < t.Length && t[i] == ']') { i++; return; }
            while (true)
            {
                JSONObject v = new JSONObject(); Parse(t, ref i, v); into.list.Add(v);
                Space(t, ref i);
                if (i < t.Length && t[i] == ',') { i++; continue; }
                Expect(t, ref i, ']'); return;
            }
        }
        if (c == '"') { into.type = Type.STRING; into.str = ReadString(t, ref i); return; }
        if (Word(t, ref i, "true")) { into.type = Type.BOOL; into.b = true; return; }
        if (Word(t, ref i, "false")) { into.type = Type.BOOL; return; }
        if (Word(t, ref i, "null")) { into.type = Type.NULL; return; }
        int s = i;
        while (i < t.Length && "+-0123456789.eE".IndexOf(t[i]) >= 0) i++;
        if (s == i) throw new FormatException("unexpected '" + c + "' at " + i);
        into.type = Type.NUMBER;
        into.n = double.Parse(t.Substring(s, i - s), NumberStyles.Float, CultureInfo.InvariantCulture);
    }

    static bool Word(string t, ref int i, string w)
    {
        if (string.CompareOrdinal(t, i, w, 0, w.Length) != 0) return false;
        i += w.Length; return true;
    }

    static string ReadString(string t, ref int i)
    {
        Expect(t, ref i, '"');
        StringBuilder sb = new StringBuilder();
        while (true)
        {
            if (i >= t.Length) throw new FormatException("unterminated string");
            char c = t[i++];
            if (c == '"') return sb.ToString();
            if (c != '\\') { sb.Append(c); continue; }
            char e = t[i++];
            switch (e)
            {
                case 'n': sb.Append('\n'); break;
                case 'r': sb.Append('\r'); break;
                case 't': sb.Append('\t'); break;
                case 'b': sb.Append('\b'); break;
                case 'f': sb.Append('\f'); break;
                case 'u': sb.Append((char)Convert.ToInt32(t.Substring(i, 4), 16)); i += 4; break;
                default: sb.Append(e); break;
            }
        }
    }
}
