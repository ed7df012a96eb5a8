using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using DiscRecorder;
using VD.Core.DVDBurning;
using VD.Core.ErrorManagement;
using VD.Core.Instrumentation;
using VD.Core.Settings;

namespace VD.Core.Tasks
{
    /// <summary>
    /// Burns the burn list's files, in their OrderIndex order, to a DVD titled DiscTitle in the
    /// recorder named TargetDevice (stubs/DiscRecorder stands in for the device).
    /// </summary>
    public class BurningTask : Task
    {
        private static Logger logger = Logger.Instance;
        private readonly IList<BurnItem> items;
        private volatile bool cancelRequested;

        public BurningTask(IEnumerable<BurnItem> items, string discTitle, string targetDevice)
        {
            this.items = items.OrderBy(i => i.OrderIndex).ToList();
            DiscTitle = discTitle;
            TargetDevice = targetDevice;
            Caption = discTitle;
            Status = TaskStatus.Preparing;
        }

        public string DiscTitle { get; private set; }

        public string TargetDevice { get; private set; }

        /// <summary>The names of the recorders that TargetDevice can be.</summary>
        public static IList<string> Devices
        {
            get { return Recorder.Recorders.Select(r => r.Name).ToList(); }
        }

        protected internal override void Start()
        {
            IsWorking = true;
            new Thread(Run) { IsBackground = true, Name = "Burning " + DiscTitle }.Start();
        }

        public override void Cancel()
        {
            cancelRequested = true;
        }

        private void Run()
        {
            try
            {
                var recorder = Recorder.Recorders.FirstOrDefault(r => r.Name == TargetDevice);
                if (recorder == null)
                    throw new TelmeLinException("No DVD recorder " + TargetDevice);
                recorder.Burn(DiscTitle, items.Select(i => i.FileName).ToList(), percent =>
                {
                    Progress = percent;
                    return !cancelRequested;
                });
                ApplicationSettings.Instance.LND++;
                Status = TaskStatus.Completed;
            }
            catch (OperationCanceledException)
            {
                Status = TaskStatus.Canceled;
            }
            catch (Exception ex)
            {
                logger.TraceException("Burning failed " + DiscTitle, ex);
                Status = TaskStatus.Failed;
                LogManager.Instance.Add(new LogItem
                {
                    Type = LogItemType.Error,
                    Description = string.Format("{0}: {1}", Caption, ex.Message),
                    Exception = ex,
                    Occured = DateTime.Now
                });
            }
            finally
            {
                IsWorking = false;
            }
        }
    }
}
