using System.Collections;
using System.Collections.Specialized;
using LitJson;

namespace LitGitJson
{
    /// <summary>
    /// One wrapper acts as an array through IList and as an object through IOrderedDictionary. The
    /// Is and Get members tell which JSON type it holds.
    /// </summary>
    public interface IJsonWrapper : IList, IOrderedDictionary
    {
        bool IsArray { get; }
        bool IsBoolean { get; }
        bool IsDouble { get; }
        bool IsInt { get; }
        bool IsLong { get; }
        bool IsObject { get; }
        bool IsString { get; }

        bool GetBoolean ();
        double GetDouble ();
        int GetInt ();
        JsonType GetJsonType ();
        long GetLong ();
        string GetString ();

        void SetBoolean (bool val);
        void SetDouble (double val);
        void SetInt (int val);
        void SetJsonType (JsonType type);
        void SetLong (long val);
        void SetString(string val);

        string ToJson ();
        void ToJson (JsonWriter writer);
    }
}
