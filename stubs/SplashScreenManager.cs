// Stand-in for the wait-form part of the outside UI control suite, which cannot be had here: it
// shows a plain Windows Forms wait form while the caller works on the UI thread.
using System;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
}

namespace DevExpress.XtraSplashScreen
{
    /// <summary>
    /// A form that shows a description while the program works.
    /// </summary>
    public class WaitForm : Form
    {
        public virtual void SetDescription(string description)
        {
        }
    }

    public class SplashScreenManager
    {
        private static WaitForm _form;

        public static SplashScreenManager Default { get; private set; }

        /// <summary>
        /// Shows a new wait form of the given type; the fade flags are not used.
        /// </summary>
        public static void ShowForm(Type formType, bool useFadeIn, bool useFadeOut)
        {
            CloseForm(false);
            _form = (WaitForm)Activator.CreateInstance(formType);
            _form.Show();
            _form.Refresh();
            Default = new SplashScreenManager();
        }

        public static void CloseForm(bool throwExceptionIfAlreadyClosed)
        {
            if (_form == null)
            {
                if (throwExceptionIfAlreadyClosed)
                    throw new InvalidOperationException("The wait form is not shown.");
                return;
            }
            _form.Close();
            _form.Dispose();
            _form = null;
            Default = null;
        }

        public void SetWaitFormDescription(string description)
        {
            _form.SetDescription(description);
            _form.Refresh();
        }
    }
}
