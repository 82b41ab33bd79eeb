using System;
using System.ComponentModel;

namespace App.Services
{
    /// <summary>
    /// Creates one BackgroundWorker per call and disposes it after the finish callback runs.
    /// </summary>
    class BackgroundRunner
    {
        public static void Run(Func<OperationResult> execute, Action<OperationResult> finish)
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
                    // Any exception from execute becomes a failed result, so finish always gets a
                    // result and never an exception.
                    args.Result = new OperationResult(false, Support.StringTable.GetWorkFailedMessage());
                }
            };
            worker.RunWorkerCompleted += (sender, args) => {
                // The finish callback runs before Dispose, so it can still use the result even if
                // it throws.
                finish?.Invoke((OperationResult) args.Result);
                worker.Dispose();
            };
            worker.RunWorkerAsync();
        }
    }
}
