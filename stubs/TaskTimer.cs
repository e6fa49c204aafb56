// Stand-in for the TaskTimer of the IKriv.Threading.Tasks package, which the package registry
// here does not serve. Only what the program calls: new TaskTimer(ms).Start().
using System.Collections.Generic;
using System.Threading.Tasks;

namespace IKriv.Threading.Tasks;

public class TaskTimer
{
    private readonly int _periodMilliseconds;

    public TaskTimer(int periodMilliseconds) => _periodMilliseconds = periodMilliseconds;

    /// <summary>
    /// An endless sequence of tasks; each, taken after the one before has completed, completes one
    /// period later.
    /// </summary>
    public IEnumerable<Task> Start()
    {
        while (true)
            yield return Task.Delay(_periodMilliseconds);
    }
}
