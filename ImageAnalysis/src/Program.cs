namespace ImageAnalysis
{
    static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment for dialogs and the clipboard.
        /// </summary>
        [System.STAThread]
        static void Main()
        {
            System.Windows.Forms.Application.Run(new Form1());
        }
    }
}
