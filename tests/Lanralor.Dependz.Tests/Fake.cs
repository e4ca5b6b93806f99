using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace Lanralor.Dependz.Tests;

/// <summary>
/// An interface implementation for tests: properties read and write a dictionary (unset ones give
/// the default of their type), and Clone gives a fake with a copy of the values.
/// </summary>
public class Fake<T> : RealProxy where T : class
{
    private readonly Dictionary<string, object> Values;

    private Fake(Dictionary<string, object> values) : base(typeof(T)) => Values = values;

    public static T Create(Dictionary<string, object> values) => (T)new Fake<T>(values).GetTransparentProxy();

    public override IMessage Invoke(IMessage message)
    {
        var call = (IMethodCallMessage)message;
        var method = (System.Reflection.MethodInfo)call.MethodBase;
        object result = null;
        if (method.Name.StartsWith("set_"))
            Values[method.Name.Substring(4)] = call.Args[0];
        else if (method.Name == "Clone")
            result = Create(new Dictionary<string, object>(Values));
        else if (!Values.TryGetValue(method.Name.StartsWith("get_") ? method.Name.Substring(4) : method.Name, out result)
                 && method.ReturnType.IsValueType && method.ReturnType != typeof(void))
            result = Activator.CreateInstance(method.ReturnType);
        return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
    }
}
