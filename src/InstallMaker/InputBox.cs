using System;
using System.Windows.Forms;
using System.Timers;

namespace InstallMaker
{
    public enum InputMode
    {
        Text
    }
    //
    //  Define result structure
    //  used when data is fetched from the input box
    public struct InputBoxResult
    {
        public string Text;
        public bool OK;
    }
    //
    //  Event type: used to generate a validating event and get the data from
    //  InputBox before the window is closed
    public delegate void InputBoxValidatingHandler(Object sender, InputBoxValidatingArgs e);
}
