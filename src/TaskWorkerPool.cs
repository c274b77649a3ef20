/*
 * Counts how many of the given tasks have reached RanToCompletion, recomputing the count each time
 * the property is read.
 */
using System.Linq;

public class TaskWorkerPool : WorkerPool {
    private readonly System.Threading.Tasks.Task[] _tasks;

    public int CompletedWorkerCount {
        get {
            if (_tasks != null) {
                // Null entries, running, faulted and canceled tasks are not counted.
                return _tasks.Count(t => t != null && t.Status == System.Threading.Tasks.TaskStatus.RanToCompletion);
            }
            // With no array, the count is 1.
            return 1;
        }
    }

    public TaskWorkerPool(System.Threading.Tasks.Task[] tasks)
    {
        _tasks = tasks;
    }
}
