/*
 * Startup helpers for a Windows Forms program record a name and version in A.ServiceInfo, attach
 * process-wide exception reporting, and detect whether another copy is running. Both exception
 * handlers show the error in a FlexibleMessageBox and write it to the shared Log. They only catch
 * failures raised after InitializeErrorHandling has attached them.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using log4net;
using Net2Base.Generic;
using Net2MgrBase.Resources;
using Strings = Localization.LocalizedStrings;
namespace Mail.Views
{
    public class AppStartup
    {
        #region Variables

        protected static readonly ILog Log = LogManager.GetLogger(Strings.d());

        #endregion Variables

        #region Functions

        /// <summary>
        /// Set up the environment we are going to run in
        /// </summary>
        protected static void InitializeErrorHandling(string name, string version)
        {
            A.ServiceInfo.SetName(name);
            A.ServiceInfo.SetVersion(version);
            // With a debugger attached no handler is added, so exceptions are left for the
            // debugger to stop on.
            if (!System.Diagnostics.Debugger.IsAttached)
            {
                Application.ThreadException += OnThreadException;
                AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
            }
        }

        protected static bool IsOnlyInstance()
        {
            // Counts processes named like this module's file without its extension, including this
            // one. For Mail.exe, two running copies give 2, so the result is false.
            return System.Diagnostics.Process.GetProcessesByName
                (System.IO.Path.GetFileNameWithoutExtension
                     (System.Diagnostics.Process.GetCurrentProcess().MainModule.ModuleName)).Length == 1;
        }

        protected static void ShowAlreadyRunning(string name)
        {
            FlexibleMessageBox.Show(string.Format(Generic_lang.activeInstance, name), Generic_lang.alreadyActive,
                                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            Log.Debug(Strings.B());
            Application.Exit();
        }

        /// <summary>
        /// Once a ThreadException handler is attached, Windows Forms keeps running after it
        /// returns.
        /// </summary>
        protected static void OnThreadException(object sender, ThreadExceptionEventArgs e)
        {
            FlexibleMessageBox.Show(e.Exception.Message, Strings.b());
            Log.ErrorFormat(Strings.C(),
                           e.Exception.GetType().Name, e.Exception.Message, e.Exception.StackTrace);
        }

        /// <summary>
        /// The runtime still ends the process after this event, so this handler only reports the
        /// failure.
        /// </summary>
        protected static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            FlexibleMessageBox.Show((e.ExceptionObject as System.Exception).Message, Strings.c());
            Log.ErrorFormat(Strings.D(),
                           e.ExceptionObject.ToString());
        }

        #endregion Functions
    }
}
