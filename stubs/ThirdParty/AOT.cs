// Stand-in for Mono's AOT.MonoPInvokeCallbackAttribute: marks a static method passed to native code as a
// callback; plain .NET needs nothing more.
using System;

namespace AOT
{
    [AttributeUsage(AttributeTargets.Method)]
    public class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type) { }
    }
}
