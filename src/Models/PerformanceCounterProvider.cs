using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace DalveTro.Models
{
    public interface IPerformanceCounterProvider
    {
        IList<Counter> Read();
    }

    /// <summary>
    /// Windows performance counters for processor time and available memory, created once and read
    /// as Counter on each call.
    /// </summary>
    public class PerformanceCounterProvider : IPerformanceCounterProvider
    {
        private readonly PerformanceCounter[] _counters =
        {
            new PerformanceCounter("Processor", "% Processor Time", "_Total"),
            new PerformanceCounter("Memory", "Available MBytes")
        };

        public IList<Counter> Read()
        {
            return _counters.Select(x => new Counter { Name = x.CounterName, Value = x.NextValue() }).ToList();
        }
    }
}
