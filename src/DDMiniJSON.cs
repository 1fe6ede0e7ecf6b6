/*
 * Reads and writes JSON by recursive descent over a string index: objects become Hashtable, arrays
 * become ArrayList, integers become long and other numbers become double. JsonDecode parses one
 * value from position 0 and requires only whitespace after it. Any exception from the parsers,
 * including reading past the end, turns into null, so malformed input and a literal null both
 * return null. JsonEncode walks values by type test and adds no whitespace between tokens.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Text;

/// <summary>
/// JSON 인코딩/디코딩 (객체는 Hashtable, 배열은 ArrayList, 정수는 long, 실수는 double)
/// </summary>
public static class DDMiniJSON
{
    /// <summary>
    /// 디코딩 (잘못된 입력은 null)
    /// </summary>
    public static object JsonDecode(string json)
    {
        if (json == null)
        {
            return null;
        }

        int index = 0;
        try
        {
            object value = ParseValue(json, ref index);
            SkipWhitespace(json, ref index);
            // Trailing text fails the whole decode, so "[1] x" gives null.
            return index == json.Length ? value : null;
        }
        catch (Exception)
        {
            return null;
        }
    }

    /// <summary>
    /// 인코딩
    /// </summary>
    public static string JsonEncode(object json)
    {
        StringBuilder builder = new StringBuilder();
        Encode(json, builder);
        return builder.ToString();
    }

    private static void SkipWhitespace(string json, ref int index)
    {
        while (index < json.Length && char.IsWhiteSpace(json[index]))
        {
            index++;
        }
    }

    private static object ParseValue(string json, ref int index)
    {
        SkipWhitespace(json, ref index);
        // Empty or all-whitespace input fails on this read and returns null through the catch.
        char c = json[index];

        if (c == '{')
        {
            Hashtable table = new Hashtable();
            index++;
            SkipWhitespace(json, ref index);
            // Handled first because the loop below always expects a quoted key.
            if (json[index] == '}') { index++; return table; }
            while (true)
            {
                SkipWhitespace(json, ref index);
                string key = ParseString(json, ref index);
                SkipWhitespace(json, ref index);
                if (json[index++] != ':') throw new FormatException();
                // A repeated key keeps the last value given for it.
                table[key] = ParseValue(json, ref index);
                SkipWhitespace(json, ref index);
                // Reads and consumes the separator; a missing closing brace runs off the end and
                // throws.
                c = json[index++];
                if (c == '}') return table;
                if (c != ',') throw new FormatException();
            }
        }
        if (c == '[')
        {
            ArrayList list = new ArrayList();
            index++;
            SkipWhitespace(json, ref index);
            if (json[index] == ']') { index++; return list; }
            while (true)
            {
                list.Add(ParseValue(json, ref index));
                SkipWhitespace(json, ref index);
                c = json[index++];
                if (c == ']') return list;
                if (c != ',') throw new FormatException();
            }
        }
        if (c == '"') return ParseString(json, ref index);
        // Literals match by prefix only, so "truex" consumes "true" and then fails the caller's
        // separator check or the trailing check.
        if (json.Substring(index).StartsWith("true")) { index += 4; return true; }
        if (json.Substring(index).StartsWith("false")) { index += 5; return false; }
        if (json.Substring(index).StartsWith("null")) { index += 4; return null; }

        int start = index;
        // Any run of these characters is taken, so "1-2" is gathered whole and rejected by the
        // parse below; input with none of them gives an empty string that fails to parse.
        while (index < json.Length && "+-0123456789.eE".IndexOf(json[index]) >= 0)
        {
            index++;
        }
        string number = json.Substring(start, index - start);
        long longValue;
        // Plain integers within long range stay long; "1.5", "2e3" or a 20-digit value fall
        // through to double.
        if (long.TryParse(number, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out longValue))
        {
            return longValue;
        }
        return double.Parse(number, NumberStyles.Float, CultureInfo.InvariantCulture);
    }

    private static string ParseString(string json, ref int index)
    {
        if (json[index++] != '"') throw new FormatException();
        StringBuilder builder = new StringBuilder();
        while (true)
        {
            // An unterminated string reads past the end and throws.
            char c = json[index++];
            if (c == '"') return builder.ToString();
            if (c != '\\') { builder.Append(c); continue; }
            c = json[index++];
            switch (c)
            {
                case 'n': builder.Append('\n'); break;
                case 'r': builder.Append('\r'); break;
                case 't': builder.Append('\t'); break;
                case 'b': builder.Append('\b'); break;
                case 'f': builder.Append('\f'); break;
                case 'u': builder.Append((char)Convert.ToInt32(json.Substring(index, 4), 16)); index += 4; break;
                // Covers an escaped quote, backslash or slash, and passes any other escaped
                // character through as itself.
                default: builder.Append(c); break;
            }
        }
    }

    private static void Encode(object value, StringBuilder builder)
    {
        if (value == null)
        {
            builder.Append("null");
        }
        else if (value is string || value is char)
        {
            // Strings are tested before IEnumerable because a string would otherwise be written as
            // a list of chars.
            builder.Append('"');
            foreach (char c in value.ToString())
            {
                switch (c)
                {
                    case '"': builder.Append("\\\""); break;
                    case '\\': builder.Append("\\\\"); break;
                    case '\n': builder.Append("\\n"); break;
                    case '\r': builder.Append("\\r"); break;
                    case '\t': builder.Append("\\t"); break;
                    default:
                        if (c < ' ') builder.Append("\\u" + ((int)c).ToString("x4"));
                        else builder.Append(c);
                        break;
                }
            }
            builder.Append('"');
        }
        else if (value is bool)
        {
            builder.Append((bool)value ? "true" : "false");
        }
        else if (value is IDictionary)
        {
            // Dictionaries are tested before IEnumerable because a Hashtable is also enumerable;
            // their keys are written as quoted strings through ToString.
            IDictionary table = (IDictionary)value;
            builder.Append('{');
            bool first = true;
            foreach (DictionaryEntry entry in table)
            {
                if (!first) builder.Append(',');
                Encode(entry.Key.ToString(), builder);
                builder.Append(':');
                Encode(entry.Value, builder);
                first = false;
            }
            builder.Append('}');
        }
        else if (value is IEnumerable)
        {
            builder.Append('[');
            bool first = true;
            foreach (object item in (IEnumerable)value)
            {
                if (!first) builder.Append(',');
                Encode(item, builder);
                first = false;
            }
            builder.Append(']');
        }
        else if (value is float || value is double || value is decimal)
        {
            // The R format round-trips the double; float and decimal values are widened to double
            // first.
            builder.Append(Convert.ToDouble(value).ToString("R", CultureInfo.InvariantCulture));
        }
        else if (value is IConvertible && value.GetType().IsPrimitive)
        {
            // Primitive numbers such as int and long print in invariant culture; bool and char
            // were handled earlier.
            builder.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
        }
        else
        {
            // Anything else, such as an enum or a BigInteger, is written as the quoted text of its
            // ToString.
            Encode(value.ToString(), builder);
        }
    }
}
