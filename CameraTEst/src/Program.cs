namespace CameraTEst
{
    using System;
    using System.Windows.Forms;

    static class Program
    {
        /// <summary>
        /// 해당 애플리케이션의 주 진입점입니다.
        /// </summary>
        [MTAThread]
        static void Main()
        {
            // The Form1 constructor opens the camera before this call shows the form.
            // A cancelled or failed first capture has closed (disposed) the form already.
            Form1 form = new Form1();
            if (!form.IsDisposed)
                Application.Run(form);
        }
    }
}
