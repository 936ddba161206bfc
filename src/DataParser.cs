/*
 * Converts between delimited text and arrays or dictionaries of simple values, and between that
 * text and UTF-8 bytes. Records are split on '|', keys from values on '=', and list items on ',';
 * each call can override these. Every element is parsed through StrToTemplate, which knows only
 * six types. The dictionary readers skip or log bad records and return whatever parsed instead of
 * throwing. The byte helpers wrap the string functions, so a dictionary written by
 * Convert_T_T_DictionaryTo_byte_Array is read back by Convert_byte_ArrayTo_T_T_Dictionary.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

public class DataParser
{
    /// <summary>
    /// The method parameters write their defaults as literals, so changing these constants does not
    /// change those defaults.
    /// </summary>
    public const char DefSprtBetweenValues = '|';
    public const char DefSprtBetweenListValues = ',';
    public const char DefSprtBetweenKeyValue = '=';

    /// <summary>
    /// Parses text such as "1=2,3|4=5" into {1:[2,3], 4:[5]}. A record with no '=' or more than one
    /// '=' is logged and skipped. A record with an empty value is skipped silently, and so is a key
    /// that fails to parse. For a repeated key, the first occurrence wins. List values are read in
    /// the invariant culture, as they are written.
    /// </summary>
    public static Dictionary<T1, List<T2>> ConvertStringTo_T_TList_Dictionary<T1, T2>(
      ref string inputString,
      char separateBetweenListValues = ',',
      char separateBetweenKey_Value = '=',
      char separateBetweenValues = '|')
    {
      Dictionary<T1, List<T2>> dictionary = new Dictionary<T1, List<T2>>();
      if (!string.IsNullOrEmpty(inputString))
      {
        // A trailing separator yields an empty last record, which splits into one part and is
        // logged like any record without '='.
        string[] records = inputString.Split(new char[1]
        {
          separateBetweenValues
        });
        foreach (string record in records)
        {
          string[] keyValue = record.Split(new char[1]
          {
            separateBetweenKey_Value
          });
          if (keyValue.Length != 2)
          {
            EditorDebugError.AnyError(typeof (DataParser), "record(key=value) is null");
          }
          else
          {
            if (!string.IsNullOrEmpty(keyValue[1]))
            {
              // The key is parsed in the current culture, unlike the list values.
              T1 key = default (T1);
              if (DataParser.StrToTemplate<T1>(keyValue[0], ref key) && !dictionary.ContainsKey(key))
              {
                string[] listValues = keyValue[1].Split(new char[1]
                {
                  separateBetweenListValues
                });
                int length = listValues.Length;
                if (length != 0)
                {
                  List<T2> list = new List<T2>(length);
                  // The list is added before its values are parsed, so a key whose values all fail
                  // still maps to an empty list; for int values "1=a" gives {1:[]}.
                  dictionary.Add(key, list);
                  for (int index = 0; index < length; ++index)
                  {
                    T2 value = default (T2);
                    // A value that fails to parse is dropped, so "1=2,x,3" gives [2,3]; the empty
                    // item in "2,,3" is dropped the same way.
                    if (DataParser.StrToTemplate<T2>(listValues[index], ref value, CultureInfo.InvariantCulture))
                      list.Add(value);
                  }
                }
              }
            }
            else
              continue;
          }
        }
      }
      return dictionary;
    }

    /// <summary>
    /// Inverse of the parser: {1:[2,3], 4:[5]} becomes "1=2,3|4=5". Values are written through
    /// ToString, the list values in the invariant culture, in dictionary enumeration order. A null
    /// or empty dictionary gives "".
    /// </summary>
    public static string Convert_T_TList_DictionaryToString<T1, T2>(
      Dictionary<T1, List<T2>> innerDict,
      char separateBetweenListValues = ',',
      char separateBetweenKey_Value = '=',
      char separateBetweenValues = '|')
    {
      if (innerDict != null && innerDict.Count != 0)
      {
        StringBuilder sb = new StringBuilder();
        foreach (T1 key in innerDict.Keys)
        {
          sb.Append(key);
          sb.Append(separateBetweenKey_Value);
          List<T2> list = innerDict[key];
          foreach (T2 value in list)
          {
            // Written without the device's culture, so a decimal comma never meets the list separator.
            sb.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
            sb.Append(separateBetweenListValues);
          }
          // Removes the trailing list separator; an empty list is left as "key=", which the parser
          // skips, so that key is lost on a round trip.
          if (list.Count > 0)
            sb.Remove(sb.Length - 1, 1);
          sb.Append(separateBetweenValues);
        }
        // Removes the final record separator; the dictionary is non-empty here, so there is always
        // one to remove.
        sb.Remove(sb.Length - 1, 1);
        return sb.ToString();
      }
      return string.Empty;
    }

    public static string Convert_T_ArrayToString<T>(
      T[] incomeMass,
      char separateBetweenValues = '|')
    {
      if (incomeMass != null && incomeMass.Length != 0)
      {
        StringBuilder stringBuilder = new StringBuilder();
        for (int index = 0; index < incomeMass.Length; ++index)
        {
          // Each element goes through StringBuilder.Append's object overload, so it is written
          // with ToString in the current culture; a null element adds nothing, so [a, null, b]
          // becomes "a||b".
          stringBuilder.Append(incomeMass[index]);
          stringBuilder.Append(separateBetweenValues);
        }
        // Drops the trailing separator: for [1,2,3] the builder holds "1|2|3|" and this leaves
        // "1|2|3".
        stringBuilder.Remove(stringBuilder.Length - 1, 1);
        return stringBuilder.ToString();
      }
      return string.Empty;
    }

    public static T[] ConvertStringTo_T_Array<T>(ref string inputString, char separateBetweenValues = '|')
    {
      if (!string.IsNullOrEmpty(inputString))
      {
        string[] values = inputString.Split(new char[1]
        {
          separateBetweenValues
        });
        // The result keeps one slot per split piece even when parsing fails; a failed piece stays
        // default(T), so reading "1|x|3" as int gives [1,0,3].
        T[] result = new T[values.Length];
        for (int index = 0; index < values.Length; ++index)
        {
          T value = default (T);
          DataParser.StrToTemplate<T>(values[index], ref value);
          result[index] = value;
        }
        return result;
      }
      return new T[0];
    }

    /// <summary>
    /// Returns defaultValue when parsing fails. The same rule holds for the float and long
    /// versions below.
    /// </summary>
    public static int StrToInt(string str, int defaultValue) => int.TryParse(str, out int result) ? result : defaultValue;

    /// <summary>
    /// Parses in the current culture, so the accepted decimal separator follows the device
    /// settings.
    /// </summary>
    public static float StrToFloat(string str, float defaultValue) => float.TryParse(str, out float result) ? result : defaultValue;

    public static long StrToLong(string str, long defaultValue) => long.TryParse(str, out long result) ? result : defaultValue;

    /// <summary>
    /// Handles only int, float, long, string, double and byte; any other T returns false. On false,
    /// value is left unchanged. Numbers are parsed with the provider's culture, the current one when
    /// it is null.
    /// </summary>
    public static bool StrToTemplate<T>(string str, ref T value, IFormatProvider provider = null)
    {
      // Null or empty input fails for every type, including string.
      if (string.IsNullOrEmpty(str))
        return false;
      if (typeof (T) == typeof (int))
      {
        int result;
        // Integer types accept only an optional sign and surrounding whitespace, so "1,000" and
        // "1.0" fail.
        if (int.TryParse(str, NumberStyles.Integer, provider, out result))
        {
          value = (T) (object) result;
          return true;
        }
      }
      else if (typeof (T) == typeof (float))
      {
        float result;
        // Floating types also accept exponents and group separators, so with the invariant culture
        // "1,000.5" reads as 1000.5; the list parser splits commas off before values reach this
        // point.
        if (float.TryParse(str, NumberStyles.Float | NumberStyles.AllowThousands, provider, out result))
        {
          value = (T) (object) result;
          return true;
        }
      }
      else if (typeof (T) == typeof (long))
      {
        long result;
        if (long.TryParse(str, NumberStyles.Integer, provider, out result))
        {
          value = (T) (object) result;
          return true;
        }
      }
      else if (typeof (T) == typeof (string))
      {
        if (!string.IsNullOrEmpty(str))
        {
          value = (T) (object) str;
          return true;
        }
      }
      else if (typeof (T) == typeof (double))
      {
        double result;
        if (double.TryParse(str, NumberStyles.Float | NumberStyles.AllowThousands, provider, out result))
        {
          value = (T) (object) result;
          return true;
        }
      }
      else if (typeof (T) == typeof (byte))
      {
        byte result;
        // Text out of range, such as "256", fails instead of wrapping.
        if (byte.TryParse(str, NumberStyles.Integer, provider, out result))
        {
          value = (T) (object) result;
          return true;
        }
      }
      else
        return false;
      return false;
    }

    private static bool AddToDict<T1, T2>(Dictionary<T1, T2> dict, string key, string value)
    {
      T1 parsedKey = default (T1);
      // Fails on a key that does not parse or is already present, so the first of repeated keys
      // stays; the value is parsed only after the key passes.
      if (!DataParser.StrToTemplate<T1>(key, ref parsedKey) || dict.ContainsKey(parsedKey))
        return false;
      T2 parsedValue = default (T2);
      if (!DataParser.StrToTemplate<T2>(value, ref parsedValue))
        return false;
      dict.Add(parsedKey, parsedValue);
      return true;
    }

    public static Dictionary<T1, T2> ConvertStringTo_T_T_Dictionary<T1, T2>(
      string inputString,
      char separateBetweenKey_Value = '=',
      char separateBetweenValues = '|')
    {
      Dictionary<T1, T2> dictionary = new Dictionary<T1, T2>();
      if (!string.IsNullOrEmpty(inputString))
      {
        string[] records = inputString.Split(new char[1]
        {
          separateBetweenValues
        });
        foreach (string record in records)
        {
          string[] keyValue = record.Split(new char[1]
          {
            separateBetweenKey_Value
          });
          // A malformed record and a record AddToDict refuses (bad key, duplicate key or bad
          // value) are both logged and skipped; keys and values are parsed in the current culture.
          if (keyValue.Length != 2)
          {
            EditorDebugError.AnyError(typeof (DataParser), "record(key=value) is null");
          }
          else if (!DataParser.AddToDict<T1, T2>(dictionary, keyValue[0], keyValue[1]))
          {
            EditorDebugError.AnyError(typeof (DataParser), "record(key=value) is BAD");
          }
        }
      }
      return dictionary;
    }

    public static string Convert_T_T_DictionaryToString<T1, T2>(
      Dictionary<T1, T2> innerDict,
      char separateBetweenKey_Value = '=',
      char separateBetweenValues = '|')
    {
      if (innerDict != null && innerDict.Count != 0)
      {
        StringBuilder sb = new StringBuilder(100);
        // Keys and values go through StringBuilder.Append's object overload, so they are written
        // with ToString in the current culture, matching how ConvertStringTo_T_T_Dictionary reads
        // them.
        foreach (T1 key in innerDict.Keys)
        {
          sb.Append(key);
          sb.Append(separateBetweenKey_Value);
          sb.Append(innerDict[key]);
          sb.Append(separateBetweenValues);
        }
        sb.Remove(sb.Length - 1, 1);
        return sb.ToString();
      }
      return string.Empty;
    }

    public static byte[] Convert_T_T_DictionaryTo_byte_Array<T1, T2>(
      Dictionary<T1, T2> innerDict,
      char separateBetweenKey_Value = '=',
      char separateBetweenValues = '|')
    {
      // A null or empty dictionary becomes a zero-length array.
      return Encoding.UTF8.GetBytes(DataParser.Convert_T_T_DictionaryToString<T1, T2>(innerDict, separateBetweenKey_Value, separateBetweenValues));
    }

    public static Dictionary<T1, T2> Convert_byte_ArrayTo_T_T_Dictionary<T1, T2>(
      byte[] inMassByte,
      char separateBetweenKey_Value = '=',
      char separateBetweenValues = '|')
    {
      string inputString;
      // Null or empty input is read as empty text, which gives an empty dictionary.
      if (inMassByte != null && inMassByte.Length != 0)
        inputString = Encoding.UTF8.GetString(inMassByte);
      else
        inputString = string.Empty;
      return DataParser.ConvertStringTo_T_T_Dictionary<T1, T2>(inputString, separateBetweenKey_Value, separateBetweenValues);
    }

    public static byte[] StringToMassByte(ref string inStr) => Encoding.UTF8.GetBytes(inStr.ToString());

    public static string MassByteToString(byte[] inMassByte) => Encoding.UTF8.GetString(inMassByte);
}
