using System.ComponentModel;

namespace InstallMaker
{
    //  Event: Validating
    //  used to pass the entered text before the input box closes.
    public class InputBoxValidatingArgs : CancelEventArgs
    {
        // Public fields
        public readonly string Text;

        // Public constructor
        public InputBoxValidatingArgs(string text)
        {
            // Text as typed when OK was pressed; Cancel keeps the box open.
            this.Text = text;
        }
    }
}
