/*
 * Extends the WinForms panel so outside code can call its protected SetStyle.
 */
using System.Windows.Forms;
using System.Runtime.InteropServices;

public class Panel : System.Windows.Forms.Panel
{
    public void SetStyle(ControlStyles flag, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        base.SetStyle(flag, value);
    }
}
