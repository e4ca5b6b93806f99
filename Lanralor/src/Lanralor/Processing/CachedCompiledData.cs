/*
 * Pairs a compiled assembly with a time stamp; neither value can be changed after construction.
 */
using System.Reflection;

namespace Lanralor.Processing;
public class CachedCompiledData
{
    public DateTime TimeStamp { get; }

    public Assembly CompiledAssembly { get; }

    public CachedCompiledData(DateTime timeStamp, Assembly compiledAssembly)
    {
        TimeStamp = timeStamp;
        CompiledAssembly = compiledAssembly;
    }
}
