/*
 * Runs application start-up behind a splash form. The form is shown modally on the UI thread while
 * a worker task runs the checks in order: configuration, data folder, crypto library, then
 * database. The worker reports progress and critical errors back to the form through Invoke. After
 * the checks finish it closes the dialog, and Run returns whether every step succeeded.
 */
using CashRegister.UI;
using System;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace CashRegister.Core
{
    internal class Startup
    {
        private delegate void ShowCriticalDelegate(string message);
        private delegate void ShowProgressDelegate(string message);

        /// <summary>
        /// Each start-up step reports through the two callbacks and returns false to stop the
        /// sequence.
        /// </summary>
        private delegate bool StartupProcDelegate(ShowProgressDelegate showProgress, ShowCriticalDelegate showCritical);

        public bool Run()
        {
            using (var splash = new FormSplash())
            {
                // The form's handle must exist before the worker calls Invoke on it.
                splash.CreateControl();

                var task = Task<bool>.Factory.StartNew(() =>
                {
                    bool result;
                    try
                    {
                        while (!splash.IsHandleCreated) Task.Delay(10);

                        // Messages are marshalled to the UI thread, because the worker must not
                        // touch the form directly.
                        result = DoStartup(m => splash.Invoke(new MethodInvoker(() => splash.ShowProgress(m))),
                                           m => splash.Invoke(new MethodInvoker(() => splash.ShowCritical(m))));
                    }
                    catch (Exception e)
                    {
                        // An unexpected exception is shown on the splash form and turns the result
                        // into failure instead of leaving the dialog open.
                        splash.Invoke(new MethodInvoker(() => splash.ShowException(e)));
                        result = false;
                    }

                    // CanClose is set before DialogResult is assigned, so it is already true when
                    // the dialog closes.
                    splash.CanClose = true;
                    splash.Invoke(new MethodInvoker(() =>
                    {
                        splash.DialogResult = DialogResult.OK;
                    }));

                    return result;
                });

                // ShowDialog blocks here and pumps messages, so the worker's Invoke calls can run
                // until it sets DialogResult.
                splash.ShowDialog();

                // By this point the worker has already finished its last Invoke, so the wait only
                // collects the result.
                task.Wait();

                return task.Result;
            }
        }

        private bool DoStartup(ShowProgressDelegate showProgress, ShowCriticalDelegate showCritical)
        {
            // The order matters. Later steps read Cfg.App, and the crypto library and the database
            // file both live in the data folder.
            var procs = new StartupProcDelegate[]
            {
                CheckConfig,
                CheckDataFolder,
                InitUniCrypt,
                CheckDB
            };

            foreach (var proc in procs)
            {
                // Start-up stops at the first failing step. Its own critical message has already
                // been shown.
                if (!proc(showProgress, showCritical)) return false;
            }

            return true;
        }

        private bool CheckConfig(ShowProgressDelegate showProgress, ShowCriticalDelegate showCritical)
        {
            showProgress("Перевірка налаштувань");
            if (Cfg.App == null)
            {
                showCritical("Налаштування программи пошкоджено!");
                return false;
            }
            return true;
        }

        private bool CheckDataFolder(ShowProgressDelegate showProgress, ShowCriticalDelegate showCritical)
        {
            showProgress("Перевірка каталогів");

            var path = Cfg.App.DataPath;

            try
            {

                // CreateDirectory also creates any missing parent folders.
                if (!System.IO.Directory.Exists(path)) System.IO.Directory.CreateDirectory(path);

            }
            catch (Exception e)
            {
                showCritical("Помилка доступу до каталогу даних програми: " + path + Environment.NewLine + e.Message);
                return false;
            }

            return true;
        }
       

        private bool CheckDB(ShowProgressDelegate showProgress, ShowCriticalDelegate showCritical)
        {
            showProgress("Перевірка БД");

            try
            {
                DB.Setup.DBSetup.Setup();
            }
            catch (Exception e)
            {
                showCritical("Помилка перевірки БД: " + e.Message);
                return false;
            }

            return true;
        }

        private bool InitUniCrypt(ShowProgressDelegate showProgress, ShowCriticalDelegate showCritical)
        {
            showProgress("Налаштування криптографічних бібліотек");


            try
            {

                // The crypto library is initialised with the data folder.
                UniCrypt.Init(Cfg.App.DataPath);


            }
            catch (Exception e)
            {
                showCritical("Помилка налаштування криптографічних бібліотек: " + e.Message);
                return false;
            }

            return true;
        }
    }
}
