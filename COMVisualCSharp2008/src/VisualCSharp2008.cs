/*
 * Implements that dispatch interface by keeping each property in a private field, which the
 * constructor seeds and the accessors read and write directly. Method1 reads every writable field
 * and shows them together in a modal message box. Method2 and Method3 show their argument in the
 * same way, and Method3 also returns a value computed from it. Because of ClassInterfaceType.None,
 * no class interface is generated, so COM clients see these members only through
 * IVisualCSharp2008.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace COMVisualCSharp2008
{
    [ClassInterface(ClassInterfaceType.None)]
    public class VisualCSharp2008 : IVisualCSharp2008
    {
        /// <summary>
        /// Caption shared by every message box this class shows.
        /// </summary>
        private const string APPTITLE = "COM Visual C# 2008";

        private bool m_booleanproperty;
        private byte m_byteproperty;
        private short m_integerproperty;
        private int m_longproperty;
        private float m_singleproperty;
        private double m_doubleproperty;
        private string m_stringproperty;
        /// <summary>
        /// There is no setter for this field, so it keeps the constructor's "Test" for the object's
        /// whole life.
        /// </summary>
        private string m_readonlyproperty;

        /// <summary>
        /// A new instance reports False, zeros and an empty string, not null, until a caller sets
        /// the properties.
        /// </summary>
        public VisualCSharp2008()
        {
            m_booleanproperty = false;
            m_byteproperty = 0;
            m_integerproperty = 0;
            m_longproperty = 0;
            m_singleproperty = 0;
            m_doubleproperty = 0;
            m_stringproperty = "";
            m_readonlyproperty = "Test";
        }

        ~VisualCSharp2008()
        {
        }

        public bool BooleanProperty
        {
            get
            {
                return m_booleanproperty;
            }
            set
            {
                m_booleanproperty = value;
            }
        }

        public byte ByteProperty
        {
            get
            {
                return m_byteproperty;
            }
            set
            {
                m_byteproperty = value;
            }
        }

        public short IntegerProperty
        {
            get
            {
                return m_integerproperty;
            }
            set
            {
                m_integerproperty = value;
            }
        }

        public int LongProperty
        {
            get
            {
                return m_longproperty;
            }
            set
            {
                m_longproperty = value;
            }
        }

        public float SingleProperty
        {
            get
            {
                return m_singleproperty;
            }
            set
            {
                m_singleproperty = value;
            }
        }

        public double DoubleProperty
        {
            get
            {
                return m_doubleproperty;
            }
            set
            {
                m_doubleproperty = value;
            }
        }

        public string StringProperty
        {
            get
            {
                return m_stringproperty;
            }
            set
            {
                m_stringproperty = value;
            }
        }

        public string ReadonlyProperty
        {
            get
            {
                return m_readonlyproperty;
            }
        }

        public void Method1()
        {
            // The boolean is turned into the words "True" or "False" here, so the message shows
            // them exactly as written.
            string strBoolean = "";

            if (!m_booleanproperty)
            {
                strBoolean = "False";
            }
            else
            {
                strBoolean = "True";
            }

            // Concatenation formats the numbers with the current culture, so the Single and Double
            // lines may show a comma as the decimal separator. The read-only string is not part of
            // this message.
            string strMsg = "Boolean: " + strBoolean + Environment.NewLine +
                            "Byte: " + m_byteproperty + Environment.NewLine +
                            "Integer: " + m_integerproperty + Environment.NewLine +
                            "Long: " + m_longproperty + Environment.NewLine +
                            "Single: " + m_singleproperty + Environment.NewLine +
                            "Double: " + m_doubleproperty + Environment.NewLine +
                            "String: " + m_stringproperty;

            // The box is modal, so the calling COM client waits until the user presses OK.
            MessageBox.Show(strMsg, APPTITLE, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        public void Method2(int arg)
        {
            MessageBox.Show(arg.ToString(), APPTITLE, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        public int Method3(short arg)
        {
            MessageBox.Show(arg.ToString(), APPTITLE, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            // The short is widened to int before multiplying, so the result cannot overflow. For
            // example, 32767 returns 327670 rather than wrapping around.
            return 10 * arg;
        }
    }
}
