// Stand-in for the maker's test base (AlraLio.Utility.Rhino.MockTestClass), which is not here.
namespace AlraLio.Utility.Rhino
{
    using System;
    using global::Rhino.Mocks;
    using NUnit.Framework;

    /// <summary>
    /// Gives each test a new MockRepository and calls SetupImpl() before it.
    /// </summary>
    public abstract class MockTestClass
    {
        protected MockRepository Mocks { get; private set; }

        [SetUp]
        public void SetUp()
        {
            Mocks = new MockRepository();
            SetupImpl();
        }

        protected abstract void SetupImpl();

        /// <summary>
        /// Replays the expectations recorded, runs the action, and verifies that they were all met.
        /// </summary>
        protected void ReplayAndVerify(Action action)
        {
            Mocks.ReplayAll();
            action();
            Mocks.VerifyAll();
        }
    }
}
