/// <summary>
/// Receives an operation label with a current position and a total.
/// </summary>
public interface IProgressReporter
{
    void ReportProgress(string operation, long currentPosition, long total);
}
