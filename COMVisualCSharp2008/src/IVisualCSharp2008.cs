/*
 * Declares a COM interface reached only through IDispatch late binding, with read-write properties
 * of seven value types, one read-only string and three methods that a COM client can call by name.
 */
using System.Runtime.InteropServices;

namespace COMVisualCSharp2008
{
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IVisualCSharp2008
    {
        bool BooleanProperty { get; set; }

        byte ByteProperty { get; set; }

        short IntegerProperty { get; set; }

        int LongProperty { get; set; }

        float SingleProperty { get; set; }

        double DoubleProperty { get; set; }

        string StringProperty { get; set; }

        string ReadonlyProperty { get; }

        void Method1();

        void Method2(int arg);

        int Method3(short arg);
    }
}
