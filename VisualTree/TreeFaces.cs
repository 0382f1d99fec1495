namespace VisualTree
{
    internal enum Sides
    {
        Left, Right
    }

    
    // run the showdialog on a different thread, and return the dialog results
    // source: http://www.codeproject.com/Articles/3225/OpenFileDialog-in-another-thread
    class DialogState
    {
        public System.Windows.Forms.DialogResult result;
        public System.Windows.Forms.CommonDialog dialog;

        /// <summary>
        /// Thread entry point: set dialog before starting, and read result only after the thread
        /// ends.
        /// </summary>
        public void ThreadProcShowDialog()
        {
            result = dialog.ShowDialog();
        }
    
    }
}
