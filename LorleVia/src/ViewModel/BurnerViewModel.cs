using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using LorleVia.utils;
using VD.Core.DVDBurning;
using VD.Core.Tasks;

namespace LorleVia.ViewModel
{
    /// <summary>
    /// The Burn tab: the files to burn (added or dropped), the recorder and the disc title; Burn
    /// hands them to the task manager as a burning task.
    /// </summary>
    public class BurnerViewModel : Notifier
    {
        /// <summary>What a single-layer DVD holds.</summary>
        public const long DvdSize = 4700000000L;

        private string _selectedDevice;

        public BurnerViewModel()
        {
            Files = new ObservableCollection<BurnItem>();
            SelectedBurnItems = new List<BurnItem>();
            Devices = BurningTask.Devices;
            _selectedDevice = Devices.FirstOrDefault();
            DiscTitle = "DVD";
            BurnCommand = new RelayCommand(param => ExecuteBurnCommand(), param => Files.Count > 0 && SelectedDevice != null);
            RemoveCommand = new RelayCommand(param => ExecuteRemoveCommand(), param => SelectedBurnItems.Count > 0);
        }

        public ObservableCollection<BurnItem> Files { get; private set; }

        public List<BurnItem> SelectedBurnItems { get; set; }

        public IList<string> Devices { get; private set; }

        public string SelectedDevice
        {
            get { return _selectedDevice; }
            set
            {
                _selectedDevice = value;
                NotifyPropertyChanged("SelectedDevice");
            }
        }

        public string DiscTitle { get; set; }

        public ICommand BurnCommand { get; private set; }

        public ICommand RemoveCommand { get; private set; }

        /// <summary>The size of the files, in percent of a DVD.</summary>
        public double UsedPercent
        {
            get { return Files.Sum(f => File.Exists(f.FileName) ? new FileInfo(f.FileName).Length : 0) * 100.0 / DvdSize; }
        }

        /// <summary>Puts a file at the end of the list.</summary>
        public void AddFile(string fileName)
        {
            Files.Add(new BurnItem { FileName = fileName, OrderIndex = Files.Count == 0 ? 0 : Files.Max(f => f.OrderIndex) + 1 });
            NotifyPropertyChanged("UsedPercent");
        }

        /// <summary>Adds the files dropped on the list.</summary>
        public void AcceptFileDrop(IDataObject data)
        {
            var files = data.GetData(DataFormats.FileDrop) as string[];
            if (files == null)
                return;
            foreach (var file in files.Where(File.Exists))
                AddFile(file);
        }

        private void ExecuteRemoveCommand()
        {
            foreach (var item in SelectedBurnItems.ToList())
                Files.Remove(item);
            NotifyPropertyChanged("UsedPercent");
        }

        private void ExecuteBurnCommand()
        {
            TaskManager.Instance.AddTask(new BurningTask(Files.ToList(), DiscTitle, SelectedDevice));
        }
    }
}
