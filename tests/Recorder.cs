namespace Nokia.CareSuite.PlugIns.MultiSoftwareUpdate.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.Remoting.Messaging;
    using System.Runtime.Remoting.Proxies;

    /// <summary>
    /// An object of interface T that records each call and answers it through the given function
    /// (or with the return type's default).
    /// </summary>
    internal sealed class Recorder<T> : RealProxy
    {
        private readonly Func<string, object> answer;

        private readonly List<KeyValuePair<string, object[]>> calls = new List<KeyValuePair<string, object[]>>();

        public Recorder(Func<string, object> answer = null)
            : base(typeof(T))
        {
            this.answer = answer ?? (name => null);
            this.Object = (T)this.GetTransparentProxy();
        }

        public T Object { get; private set; }

        /// <summary>
        /// The arguments of each call of the named member, in order.
        /// </summary>
        public object[][] Calls(string name)
        {
            lock (this.calls)
            {
                return this.calls.Where(call => call.Key == name).Select(call => call.Value).ToArray();
            }
        }

        public override IMessage Invoke(IMessage message)
        {
            IMethodCallMessage call = (IMethodCallMessage)message;
            lock (this.calls)
            {
                this.calls.Add(new KeyValuePair<string, object[]>(call.MethodName, call.Args));
            }

            Type type = ((MethodInfo)call.MethodBase).ReturnType;
            object result = this.answer(call.MethodName) ?? (type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null);
            return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
        }
    }
}
