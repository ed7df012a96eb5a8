using System;
using System.Collections.Generic;
using System.Diagnostics;

using DevLib.Model;
using DevLib.Services;
using DevLib.Utilities;
using System.IO;
using System.Threading;

namespace OfferServiceSDK.Service
{
    public class OfferInstallationChecker : IDisposable
    {
        private const string MsgOfferIsNull = "in OnOfferInstallationFinished , offer is null!";
        private const string MsgOfferInstalled = "Verified by registry key from Add/Remove programs.";
        private const string MsgVerifiedByExitCode = "Verified by exit code.";
        private const string MsgCannotVerify = "Cannot verify whether the offer is installed.";
        private const string MsgVerifiedByExtraFileFailedWithRegKeySucess = "Failed to verify by extra file defined by advertiser but RegKey was sucess.";
        private const string MsgVerifiedByExtraFileFailedWithExitCodeSucess = "Failed to verify by extra file defined by advertiser but ExitCode was sucess.";
        private const string MsgVerifiedByExtraFileSucessWithRegKeySucess = "Sucess to verify by extra file defined by advertiser and RegKey was sucess.";
        private const string MsgVerifiedByExtraFileSucessWithExitCodeSucess = "Sucess to verify by extra file defined by advertiser and ExitCode was sucess.";
        private const string MsgVerifiedByExtraFileWith = "Verified by extra file defined by advertiser.";

        private static IEventService _eventService = EventService.Instance;
        private static ILogWriter _logWriter = new LogWriter();
        private static IOfferValidatorService _offerValidatorService = new OfferValidatorService();
        private static readonly IUserHelper _userHelper = new UserHelper();
        protected string _error;
        protected int _exitCode;
        protected string _offerId;
        protected List<OfferInstallData> _offerList;
        private int _tryNumber;
        private object _locker = new object();

        public OfferInstallationChecker(string offerId, string error, int exitCode,
            List<OfferInstallData> offerList)
        {
            _offerId = offerId;
            _error = error;
            _exitCode = exitCode;
            _offerList = offerList ?? new List<OfferInstallData>();
        }

        public bool Check()
        {
            var result = false;
            try
            {
                var offer = GetOffer();

                _logWriter.Info($"OfferId: {offer.OfferId}, check extra file: {offer.DoExtraFileCheck}, " +
                                $"file to check: {offer.FilesToCheck}, file check delay: {offer.FileCheckDelay}");

                OfferExeReturned();

                if (CheckIfOfferWasInstalled(offer.RegistryName))
                {
                    if (offer.DoExtraFileCheck && offer.FilesToCheck.Count > 0)
                    {
                        if (CheckIfOfferWasInstalledByExtraFile(offer.FilesToCheck, offer.FileCheckDelay))
                        {
                            OfferInstallComplete($"{MsgVerifiedByExtraFileSucessWithRegKeySucess} try {_tryNumber + 1}");
                            result = true;
                        }
                        else
                        {
                            OfferInstallError(MsgVerifiedByExtraFileFailedWithRegKeySucess);
                            result = false;
                        }
                    }
                    else
                    {
                        OfferInstallComplete($"{MsgOfferInstalled} try {_tryNumber + 1}");
                        result = true;
                    }
                }
                else if (_exitCode == 0)
                {
                    //Exit code 0 doesn't always mean a success, but it's what we have to go on.

                    if (offer.DoExtraFileCheck && offer.FilesToCheck.Count > 0)
                    {
                        if (CheckIfOfferWasInstalledByExtraFile(offer.FilesToCheck, offer.FileCheckDelay))
                        {
                            OfferInstallComplete($"{MsgVerifiedByExtraFileSucessWithExitCodeSucess} try {_tryNumber + 1}");
                            result = true;
                        }
                        else
                        {
                            OfferInstallError(MsgVerifiedByExtraFileFailedWithExitCodeSucess);
                            result = false;
                        }
                    }
                    else
                    {
                        OfferInstallComplete(MsgVerifiedByExitCode);
                        result = true;
                    }
                }
                else
                {
                    OfferInstallError(MsgCannotVerify);
                }
            }
            catch (OfferNotFoundException)
            {
                LogNullOffer();
            }
            return result;
        }

        private OfferInstallData GetOffer()
        {
            var offerInstallData = FindOfferById();
            if (offerInstallData == null)
            {
                throw new OfferNotFoundException();
            }
            return offerInstallData;
        }

        private bool CheckIfOfferWasInstalled(string registryName)
        {
            bool isOfferInstalled = false;
            _tryNumber = 0;

            while (_tryNumber <= 2)
            {
                isOfferInstalled = IsOfferInstalled(registryName);

                if (isOfferInstalled || _tryNumber >= 2)
                {
                    break;
                }

                Thread.Sleep(15000);
                _tryNumber++;
            }

            return isOfferInstalled;
        }

        private bool CheckIfOfferWasInstalledByExtraFile(List<string> fileNames, int fileCheckDelay)
        {
            bool fileExists = false;

            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();

            while (stopWatch.ElapsedMilliseconds / 1000 <= fileCheckDelay)
            {
                foreach (var fileName in fileNames)
                {
                    fileExists = File.Exists(Path.IsPathRooted(fileName) ?
                        fileName : Path.Combine(Path.GetTempPath(), fileName));

                    if (fileExists)
                        break;
                }

                Thread.Sleep((fileCheckDelay * 1000) / 4);
            }

            stopWatch.Stop();

            return fileExists;
        }

        protected OfferInstallData FindOfferById()
        {
            lock (_locker)
            {
                foreach (var offerInstallData in _offerList)
                {
                    if (offerInstallData.OfferId == _offerId)
                    {
                        return offerInstallData;
                    }
                }
                return null;
            }
        }

        protected virtual void LogNullOffer()
        {
            _logWriter.Warning(MsgOfferIsNull);
        }

        protected virtual void OfferInstallError(string message)
        {
            BundleStatusService.OffersInstalling.Remove(_offerId);
            BundleStatusService.OffersAccepted.Remove(_offerId);
            _eventService.OfferInstallError(_offerId,
                string.IsNullOrEmpty(_error) ? message : _userHelper.RemoveUserName(_error),
                _exitCode.ToString());
        }

        protected virtual void OfferInstallComplete(string message)
        {
            BundleStatusService.OffersInstalling.Remove(_offerId);
            BundleStatusService.OffersAccepted.Remove(_offerId);
            _eventService.OfferInstallComplete(_offerId, message, _exitCode);
        }

        protected virtual bool IsOfferInstalled(string registryName)
        {
            return _offerValidatorService.IsOfferInstalled(registryName);
        }

        protected virtual void OfferExeReturned()
        {
            _eventService.OfferExeReturned(_offerId, _exitCode);
        }

        public void Dispose()
        {
            _offerId = null;
            _error = null;
            _exitCode = 0;
            _offerList = null;
        }
    }
}
