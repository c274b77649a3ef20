namespace Launcher.Core.Versioning
{
    public interface ISerializedData
    {
        string Data { get; }
    }

    /// <summary>
    /// Data is get-only and set once, in the constructor.
    /// </summary>
    public class SerializedData : ISerializedData
    {
        public string Data { get; }

        public SerializedData(string data)
        {
            Data = data;
        }
    }
}
