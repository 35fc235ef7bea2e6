/*
 * Tests two server classes by creating each from its assembly-qualified type name and driving it
 * through dynamic binding, member by member. Each method test runs its call inside
 * MessageBoxCatcher, which closes the box and returns its caption and text for the asserts. Test
 * parallelization is switched off for the assembly, so the catcher's scan of open forms only meets
 * the box of the running test.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ComServers.Tests
{
    /// <summary>
    /// Each class is created by its ProgId and driven by member name, as an automation client does.
    /// </summary>
    public class ServerTests
    {
        /// <summary>
        /// Each row pairs a type name with the caption its message boxes are expected to carry.
        /// </summary>
        public static readonly object[][] Servers =
        {
            new object[] { "COMVisualBasic2008.VisualBasic2008, COMVisualBasic2008", "COM Visual Basic 2008" },
            new object[] { "COMVisualCSharp2008.VisualCSharp2008, COMVisualCSharp2008", "COM Visual C# 2008" },
        };

        /// <summary>
        /// Drops the caption, for theories that only need the type name.
        /// </summary>
        public static IEnumerable<object[]> ProgIds => Servers.Select(server => new[] { server[0] });

        private static dynamic Create(string progId)
        {
            // Passing true makes an unknown type or assembly throw here rather than return null.
            // The dynamic result binds each later member access at run time by name.
            return Activator.CreateInstance(Type.GetType(progId, true));
        }

        private static dynamic CreateWithValues(string progId)
        {
            dynamic server = Create(progId);
            server.BooleanProperty = true;
            server.ByteProperty = (byte)200;
            server.IntegerProperty = (short)-12;
            server.LongProperty = 100000;
            server.SingleProperty = 1.5f;
            server.DoubleProperty = 2.25;
            server.StringProperty = "hello";
            return server;
        }

        [Theory]
        [MemberData(nameof(ProgIds))]
        public void PropertiesReadBackWhatIsSet(string progId)
        {
            dynamic server = CreateWithValues(progId);
            // ReadonlyProperty is never set, so its expected value comes from the server itself.
            Assert.Equal(true, server.BooleanProperty);
            Assert.Equal((byte)200, server.ByteProperty);
            Assert.Equal((short)-12, server.IntegerProperty);
            Assert.Equal(100000, server.LongProperty);
            Assert.Equal(1.5f, server.SingleProperty);
            Assert.Equal(2.25, server.DoubleProperty);
            Assert.Equal("hello", server.StringProperty);
            Assert.Equal("Test", server.ReadonlyProperty);
        }

        [Theory]
        [MemberData(nameof(Servers))]
        public void Method1ShowsEveryValue(string progId, string caption)
        {
            dynamic server = CreateWithValues(progId);
            string shownCaption, message;
            MessageBoxCatcher.Run(() => server.Method1(), out shownCaption, out message);
            Assert.Equal(caption, shownCaption);
            string nl = Environment.NewLine;
            // The Single and Double lines are formatted with the current culture, as the server is
            // expected to do. Under a comma-decimal culture the line reads "Single: 1,5".
            Assert.Equal("Boolean: True" + nl + "Byte: 200" + nl + "Integer: -12" + nl + "Long: 100000" + nl +
                "Single: " + 1.5f.ToString(CultureInfo.CurrentCulture) + nl +
                "Double: " + 2.25.ToString(CultureInfo.CurrentCulture) + nl + "String: hello", message);
        }

        [Theory]
        [MemberData(nameof(Servers))]
        public void Method2ShowsItsArgument(string progId, string caption)
        {
            dynamic server = Create(progId);
            string shownCaption, message;
            MessageBoxCatcher.Run(() => server.Method2(-42), out shownCaption, out message);
            Assert.Equal(caption, shownCaption);
            Assert.Equal("-42", message);
        }

        [Theory]
        [MemberData(nameof(Servers))]
        public void Method3ShowsItsArgumentAndReturnsTenTimesIt(string progId, string caption)
        {
            dynamic server = Create(progId);
            string shownCaption, message;
            int result = 0;
            // The call runs inside the catcher, so the result is captured by the lambda.
            // short.MinValue is -32768, and ten times it is -327680, which lies outside short's
            // range, so the return has to come back in a wider type.
            MessageBoxCatcher.Run(() => result = server.Method3(short.MinValue), out shownCaption, out message);
            Assert.Equal(caption, shownCaption);
            Assert.Equal("-32768", message);
            Assert.Equal(-327680, result);
        }
    }
}
