namespace Launcher.Core.Versioning
{
    /// <summary>
    /// Converts an object to and from an ISerializedData holding its text.
    /// </summary>
    public interface IDataSerializable
    {
        ISerializedData Serialize();
        void Deserialize(ISerializedData data);
    }
}
