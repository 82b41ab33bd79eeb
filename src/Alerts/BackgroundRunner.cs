/*
 * Runs work off the UI thread through a new BackgroundWorker for each call, and hands the outcome
 * back in RunWorkerCompleted, which a WinForms caller receives on its UI thread. Every overload
 * follows the same order: attach DoWork and RunWorkerCompleted, start the worker, then dispose it
 * inside the completion handler after the callback has run. Nothing is shared between calls.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Alerts
{
    class BackgroundRunner
    {
        public static void RunInBackground<T>(Func<T> func, Action<T> complete)
        {
            var backgroundWorker = new System.ComponentModel.BackgroundWorker();
            backgroundWorker.DoWork += (o_, e_) => e_.Result = func();
            backgroundWorker.RunWorkerCompleted += (o_, e_) =>
            {
                // Reading e_.Result rethrows any exception that func raised, so on failure
                // complete is not called and this handler throws instead. A null complete is
                // simply skipped.
                complete?.Invoke((T)e_.Result);
                backgroundWorker.Dispose();
            };


            backgroundWorker.RunWorkerAsync();
        }

        public static void RunInBackground(Action func, Action complete)
        {
            var backgroundWorker = new System.ComponentModel.BackgroundWorker();
            backgroundWorker.DoWork += (o_, e_) => func();
            backgroundWorker.RunWorkerCompleted += (o_, e_) =>
            {
                // Result is not read here, so complete still runs even when func threw.
                complete?.Invoke();
                backgroundWorker.Dispose();
            };


            backgroundWorker.RunWorkerAsync();
        }

        //BACKGROUND FUNCTION AND RESULTANTE FUNCTION
        public static void RunInBackground<T0, T1>(Func<T0, T1> func, Action<T1> complete, T0 argument)
        {
            var backgroundWorker = new System.ComponentModel.BackgroundWorker();
            backgroundWorker.DoWork += (o_, e_) => e_.Result = func(argument);
            backgroundWorker.RunWorkerCompleted += (o_, e_) =>
            {
                complete?.Invoke((T1)e_.Result);
                backgroundWorker.Dispose();
            };


            backgroundWorker.RunWorkerAsync();
        }

        //BACKGROUND ACTION AND RESULTANT ACTION
        public static void RunInBackground<T0>(Action<T0> func, Action complete, T0 argument)
        {
            var backgroundWorker = new System.ComponentModel.BackgroundWorker();
            backgroundWorker.DoWork += (o_, e_) => func(argument);
            backgroundWorker.RunWorkerCompleted += (o_, e_) =>
            {
                complete?.Invoke();
                backgroundWorker.Dispose();
            };


            backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Delays an action. The worker thread only sleeps, and func runs in the completion handler
        /// once the time has passed, e.g. 500 runs func after about half a second.
        /// </summary>
        public static void RunInBackground(Action func, int milliseconds)
        {
            var backgroundWorker = new System.ComponentModel.BackgroundWorker();
            backgroundWorker.DoWork += (o_, e_) => System.Threading.Thread.Sleep(milliseconds);
            backgroundWorker.RunWorkerCompleted += (o_, e_) =>
            {
                func?.Invoke();
                backgroundWorker.Dispose();
            };


            backgroundWorker.RunWorkerAsync();
        }

        public static void Run(Func<App.Services.OperationResult> execute, Action<App.Services.OperationResult> finish)
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += (sender, args) => {
                try
                {
                    // start async work
                    args.Result = execute();
                }
                catch
                {
                    // Any exception from execute becomes a failed OperationResult carrying the
                    // shared failure message, so finish is still called. A null returned by
                    // execute reaches finish as null.
                    args.Result = new App.Services.OperationResult(false, Support.StringTable.GetWorkFailedMessage());
                }
            };
            worker.RunWorkerCompleted += (sender, args) => {
                finish?.Invoke((App.Services.OperationResult) args.Result);
                worker.Dispose();
            };
            worker.RunWorkerAsync();
        }
    }
}
