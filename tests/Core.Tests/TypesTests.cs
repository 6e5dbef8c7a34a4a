/*
 * Tests the Autofac-based root container's singleton and per-resolve registrations. It also tests
 * the nullable database value types: parsing of null text, how null compares, and fixed-scale
 * decimals stored as scaled integers.
 */
using System.Data.SqlTypes;
using Autofac;
using Core.Types;
using Xunit;

namespace Core.Tests
{
    public class TypesTests
    {
        public interface IGreeter { string Greet(); }

        public class Greeter : IGreeter
        {
            private readonly string _name;
            public Greeter(string name) { _name = name; }
            public string Greet() => "hello " + _name;
        }

        public class Counter { }

        [Fact]
        public void RootContainerRegistersAndResolves()
        {
            RootContainer.AsSingleton<IGreeter>.RegisterType<Greeter>(new NamedParameter("name", "first"));
            // PreserveExistingDefaults keeps the first registration as the default, so Greet still
            // returns "hello first".
            RootContainer.AsSingleton<IGreeter>.RegisterType<Greeter>(RootContainer.Options.PreserveExistingDefaults, new NamedParameter("name", "second"));
            RootContainer.NewPerResolve.RegisterType<Counter>();

            Assert.Equal("hello first", RootContainer.Resolve<IGreeter>().Greet());
            Assert.Same(RootContainer.Resolve<IGreeter>(), RootContainer.Resolve<IGreeter>());
            Assert.NotSame(RootContainer.Resolve<Counter>(), RootContainer.Resolve<Counter>());
            // TypesTests itself was never registered, so TryResolve reports false rather than
            // throwing.
            Assert.False(RootContainer.TryResolve(out TypesTests unregistered));
        }

        [Fact]
        public void NullableDbTypesParseCompareAndStore()
        {
            // Parsing trims the text and treats NULL as unset.
            Assert.False(IDClass.Parse(" NULL ").IsSet);
            Assert.Equal(42, IDClass.Parse("42").Value);
            Assert.Equal("Key value is not set.", Assert.Throws<System.Exception>(() => new IDClass().Value).Message);
            // Null sorts before any date.
            Assert.Equal(-1, NDateTime.Compare(NDateTime.Null, new System.DateTime(2020, 1, 1)));
            Assert.True(((NInt32)SqlInt32.Null).IsNull);

            // Four decimals are stored as an integer scaled by 10^4, so -1.2345 becomes -12345.
            // FromDBStorageType reverses the scaling: 12346 with three decimals gives 12.346.
            Assert.Equal(-12345L, ((NDecimal4)Decimal4.ParseInvariant("-1.2345")).ToDBStorageType().Value);
            Assert.Equal((Decimal3)12.346m, (Decimal3)NDecimal3.FromDBStorageType(12346));
            Assert.True(NDecimal2.ParseInvariant("null").IsNull);
            // The value is far above long.MaxValue (about 9.2e18) and is still printed in full
            // with two decimals.
            Assert.Equal("100000000000000000000.00", ((Decimal2)100000000000000000000m).ToInvariantString());
        }
    }
}
