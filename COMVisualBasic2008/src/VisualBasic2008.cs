/*
 * Exposes a COM object through IDispatch that stores seven primitive values and one fixed
 * read-only string, and shows them in Windows Forms message boxes. Callers set the properties
 * through the interface, then call Method1 to see every stored value in one dialog. Method2 and
 * Method3 show their argument, and Method3 also returns ten times that argument. All state lives
 * in per-instance fields, so each created object keeps its own values.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace COMVisualBasic2008
{
    /// <summary>
    /// Dispatch-only, so late-bound clients reach these members by name through IDispatch rather
    /// than through a vtable.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IVisualBasic2008
    {
        bool BooleanProperty { get; set; }
        byte ByteProperty { get; set; }
        /// <summary>
        /// Names follow Visual Basic 6 sizes: Integer is a 16-bit short and Long is a 32-bit int.
        /// </summary>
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

    /// <summary>
    /// With ClassInterfaceType.None no class interface is generated, so COM clients see only
    /// IVisualBasic2008.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class VisualBasic2008 : IVisualBasic2008
    {
        private bool m_booleanproperty;
        private byte m_byteproperty;
        private short m_integerproperty;
        private int m_longproperty;
        private float m_singleproperty;
        private double m_doubleproperty;
        private string m_stringproperty;
        private readonly String m_readonlyproperty;


        /// <summary>
        /// The public parameterless constructor lets COM create the object; StringProperty starts
        /// as an empty string rather than null.
        /// </summary>
        public VisualBasic2008()
        {
            this.m_booleanproperty = false;
            this.m_byteproperty = 0;
            this.m_integerproperty = 0;
            this.m_longproperty = 0;
            this.m_singleproperty = 0.0f;
            this.m_doubleproperty = 0.0;
            this.m_stringproperty = "";
            this.m_readonlyproperty = "Test";
        }

        public bool BooleanProperty
        {
            get { return m_booleanproperty; }
            set { m_booleanproperty = value; }
        }

        public byte ByteProperty
        {
            get { return m_byteproperty; }
            set { m_byteproperty = value; }
        }

        public short IntegerProperty
        {
            get { return m_integerproperty; }
            set { m_integerproperty = value; }
        }

        public int LongProperty
        {
            get { return m_longproperty; }
            set { m_longproperty = value; }
        }

        public float SingleProperty
        {
            get { return m_singleproperty; }
            set { m_singleproperty = value; }
        }

        public double DoubleProperty
        {
            get { return m_doubleproperty; }
            set { m_doubleproperty = value; }
        }

        public string StringProperty
        {
            get { return m_stringproperty; }
            set { m_stringproperty = value; }
        }

        /// <summary>
        /// The interface declares only a getter, so clients cannot change the "Test" value set in
        /// the constructor.
        /// </summary>
        public string ReadonlyProperty { get { return m_readonlyproperty; } }

        private const string APPTITLE = "COM Visual Basic 2008";

        public void Method1()
        {
            string boolstr = m_booleanproperty ? "True" : "False";
            // Numbers use the current culture's formatting, so a Single of 1.5 may appear as "1,5"
            // on some locales.
            String msg = "Boolean: " + boolstr + Environment.NewLine +
                "Byte: " + m_byteproperty.ToString() + Environment.NewLine +
                "Integer: " + m_integerproperty.ToString() + Environment.NewLine +
                "Long: " + m_longproperty.ToString() + Environment.NewLine +
                "Single: " + m_singleproperty.ToString() + Environment.NewLine +
                "Double: " + m_doubleproperty.ToString() + Environment.NewLine +
                "String: " + m_stringproperty;

            // Modal, so the call does not return to the COM client until the user clicks OK.
            MessageBox.Show(msg, APPTITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);

        }

        public void Method2(int arg)
        {
            MessageBox.Show(arg.ToString(), APPTITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// For example, arg 7 shows "7" and returns 70 once the dialog is closed.
        /// </summary>
        public int Method3(short arg)
        {
            MessageBox.Show(arg.ToString(), APPTITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
            // arg is widened to int before multiplying, so the result stays within -327680..327670.
            return 10 * arg;
        }

    }
}
