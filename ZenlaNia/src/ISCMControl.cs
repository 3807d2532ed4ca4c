/*
 * Declares members for adding text items, with an optional string value, picking a selected index
 * from a default, and saving or loading state through binary streams.
 */
namespace ZenlaNia
{
    using System.IO;

    public interface ISCMControl
    {
        void AddItem(string text);
        void AddItem(string text, string strVal);
        void FromFile(BinaryReader binReader);
        int GetSelectedIndex(string defaultVal);
        void ToFile(BinaryWriter binWriter);

        string GetDataString { get; }
    }
}
