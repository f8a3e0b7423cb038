// Stand-in for Rhino.Mocks, which no registry here serves: the strict record and replay mocks that the
// tests call, built on Castle.Core's DynamicProxy.
namespace Rhino.Mocks
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using Castle.DynamicProxy;

    /// <summary>
    /// Makes strict mocks. While recording, each call on a mock is an expectation (method and arguments);
    /// in replay, each call takes the first unmet expectation that matches it, and a call that matches
    /// none throws. VerifyAll throws when an expectation was not met.
    /// </summary>
    public class MockRepository
    {
        private static readonly ProxyGenerator generator = new ProxyGenerator();
        private static readonly ProxyGenerationOptions options = new ProxyGenerationOptions(new ObjectMethodsHook());
        private readonly List<Expectation> expectations = new List<Expectation>();
        private bool replaying;

        internal static Expectation LastRecorded { get; private set; }

        public T CreateMock<T>(params object[] constructorArguments)
        {
            var interceptor = new Interceptor(this);
            if (typeof(T).IsInterface)
            {
                return (T)generator.CreateInterfaceProxyWithoutTarget(typeof(T), options, interceptor);
            }
            return (T)generator.CreateClassProxy(typeof(T), options, constructorArguments, interceptor);
        }

        public void ReplayAll()
        {
            replaying = true;
        }

        public void VerifyAll()
        {
            List<Expectation> unmet = expectations.Where(e => !e.Met).ToList();
            if (unmet.Count > 0)
            {
                throw new InvalidOperationException("Expected calls not made: " + string.Join("; ", unmet));
            }
        }

        private void Intercept(IInvocation invocation)
        {
            var call = new Expectation(invocation.Proxy, invocation.Method, invocation.Arguments);
            Type returnType = invocation.Method.ReturnType;
            object defaultValue = returnType.IsValueType && returnType != typeof(void) ? Activator.CreateInstance(returnType) : null;
            if (!replaying)
            {
                expectations.Add(call);
                LastRecorded = call;
                invocation.ReturnValue = defaultValue;
                return;
            }

            Expectation expected = expectations.FirstOrDefault(e => !e.Met && e.Matches(call));
            if (expected == null)
            {
                throw new InvalidOperationException("Unexpected call: " + call);
            }
            expected.Met = true;
            invocation.ReturnValue = expected.Result ?? defaultValue;
        }

        private class Interceptor : IInterceptor
        {
            private readonly MockRepository repository;

            public Interceptor(MockRepository repository)
            {
                this.repository = repository;
            }

            public void Intercept(IInvocation invocation)
            {
                repository.Intercept(invocation);
            }
        }

        /// <summary>
        /// Leaves Equals, GetHashCode and ToString of object to their own code.
        /// </summary>
        private class ObjectMethodsHook : AllMethodsHook
        {
            public override bool ShouldInterceptMethod(Type type, MethodInfo methodInfo)
            {
                return methodInfo.GetBaseDefinition().DeclaringType != typeof(object);
            }
        }
    }

    internal class Expectation
    {
        private readonly object mock;
        private readonly MethodInfo method;
        private readonly object[] arguments;

        public Expectation(object mock, MethodInfo method, object[] arguments)
        {
            this.mock = mock;
            this.method = method;
            this.arguments = arguments;
        }

        public object Result { get; set; }

        public bool Met { get; set; }

        public bool Matches(Expectation call)
        {
            return ReferenceEquals(mock, call.mock) && method == call.method && arguments.SequenceEqual(call.arguments);
        }

        public override string ToString()
        {
            return string.Format("{0}.{1}({2})", method.DeclaringType.Name, method.Name, string.Join(", ", arguments));
        }
    }

    public static class Expect
    {
        /// <summary>
        /// The expectation that the call just recorded, which gives the value of the call.
        /// </summary>
        public static MethodOptions<T> Call<T>(T ignored)
        {
            return new MethodOptions<T>(MockRepository.LastRecorded);
        }
    }

    public class MethodOptions<T>
    {
        private readonly Expectation expectation;

        internal MethodOptions(Expectation expectation)
        {
            this.expectation = expectation;
        }

        public MethodOptions<T> Return(T result)
        {
            expectation.Result = result;
            return this;
        }
    }
}
