/*
 * Builds property setters that convert strings to the property's type (int, nullable Decimal3, an
 * enum and string) and applies them to an instance made by FastActivator.
 */
using Core.Reflection;
using Core.Types;
using Xunit;

namespace Core.Tests
{
    public enum Colour { Red, Green }

    public class Settable
    {
        public int Number { get; set; }
        public Decimal3? Weight { get; set; }
        public Colour Colour { get; set; }
        public string Name { get; set; }
    }

    public class ReflectionTests
    {
        [Fact]
        public void PropertiesAreSetFromStringsOnFastActivatedObjects()
        {
            // The enum is registered before the setters are generated, so the Colour property can
            // be set from a value's name.
            PropertyStringSettersManager.Instance.RegisterEnumByString<Colour>();
            // The returned dictionary is looked up by lower-case property names, while the
            // PropertyStringSetter constructor below takes the name as declared.
            var setters = PropertyStringSettersGenerator.GetSetters(typeof(Settable));
            var target = FastActivator.CreateInstance<Settable>();

            setters["number"].Set(target, "17");
            setters["weight"].Set(target, "1.2345");
            setters["colour"].Set(target, "Green");
            setters["name"].Set(target, "x");
            new PropertyStringSetter(typeof(Settable), "Number").Set(target, "18");

            Assert.Equal(18, target.Number);
            // Decimal3 keeps three decimals, so "1.2345" is stored as 1.235.
            Assert.Equal((Decimal3)1.235m, target.Weight);
            Assert.Equal(Colour.Green, target.Colour);
            Assert.Equal("x", target.Name);
            // The text "null" clears a nullable property.
            setters["weight"].Set(target, "null");
            Assert.Null(target.Weight);
            Assert.Throws<PropertyStringSetterException>(() => new PropertyStringSetter(typeof(Settable), "Missing"));
        }
    }
}
