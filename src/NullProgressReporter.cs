/// <summary>
/// A progress reporter that reports nowhere.
/// </summary>
public sealed class NullProgressReporter : IProgressReporter
{
    public void ReportProgress(string operation, long currentPosition, long total)
    {
    }
}
