using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting.Messaging;

using DevLib.Model;
using DevLib.Services;
using DevLib.Utilities;

using OfferServiceSDK.WizardFramework;

namespace OfferServiceSDK.Service
{
    public class OfferInstallationService : IOfferInstallationService
    {
        private static readonly OfferInstallationService _instance = new OfferInstallationService();
        private static IOfferValidatorService _offerValidatorService = new OfferValidatorService();
        private static IOfferService _offerService = OfferService.Instance;
        internal static IEventService _eventService = DevLib.Services.EventService.Instance;
        private static IExceptionHandler _exceptionHandler = new ExceptionHandler();
        private static IUserHelper _userHelper = new UserHelper();
        private static ILogWriter _logWriter = new LogWriter();
        private List<OfferInstallData> _offersInstallData;
        private object _locker = new object();

        public static OfferInstallationService Instance
        {
            get
            {
                return _instance;
            }
        }

        public string Install(List<OfferInstallData> offersInstallData, WizardConfig wizardConfig)
        {
            string error = null;
            _offersInstallData = offersInstallData;

            if (_offersInstallData != null)
            {
                PreCheckAndSendOfferEvents(_offersInstallData);

                _eventService.SetAcceptedOffers(_offersInstallData
                    .Where(w => w.AllowToInstall)
                    .ToList());

                SetAppEsteem(_offersInstallData, wizardConfig);
                error += InstallOffers(_offersInstallData.Where(w => w.AllowToInstall && !w.InstallLast).ToList());

                error += InstallOffers(_offersInstallData.Where(w => w.AllowToInstall && w.InstallLast).ToList());
            }

            return error;
        }

        private void SetAppEsteem(List<OfferInstallData> offersInstallData, WizardConfig wizardConfig)
        {
            // ReSharper disable once InconsistentlySynchronizedField
            if (_offersInstallData != null && wizardConfig != null && wizardConfig.SupportAppEsteemFlow)
            {
                wizardConfig.AppEsteemFlowEnable = offersInstallData
                                      .Any(w => w.AllowToInstall);
            }

            // ReSharper disable once InconsistentlySynchronizedField
            if (_offersInstallData != null && wizardConfig != null && wizardConfig.AppEsteemFlowEnable)
            {
                _offerService
                    .SetOfferInstallData(offersInstallData.Where(w => w.AllowToInstall).ToList());
            }
        }

        private string InstallOffers(List<OfferInstallData> offersInstallData)
        {
            var list = new List<IAsyncResult>();
            string error = null;

            foreach (var offerInstallData in offersInstallData)
            {
                list.Add(new Func<OfferInstallData, string>(Install).BeginInvoke(offerInstallData, null, null));
            }

            foreach (var iAsyncResult in list)
            {
                try
                {
                    if (!string.IsNullOrEmpty(error))
                    {
                        error += "\n";
                    }

                    var result = (AsyncResult)iAsyncResult;
                    var caller = (Func<OfferInstallData, string>)result.AsyncDelegate;
                    error += caller.EndInvoke(result);
                }
                catch (Exception ex)
                {
                    _eventService.BundleInstallError(ex, 25);
                }
            }
            return error;
        }

        private void PreCheckAndSendOfferEvents(List<OfferInstallData> offersInstallData)
        {
            foreach (var offerInstallData in offersInstallData)
            {
                if (offerInstallData.AllowToShow == true && (offerInstallData.ShowOnceEachDays > 0 || offerInstallData.ReShowDelay > 0))
                {
                    _offerService.SetLastTimeOfferShown(offerInstallData.RegistryName);
                }
                if (offerInstallData.OfferType == (int)OfferTypes.WebPageOffer)
                {
                    _logWriter.Info(" OfferType==WebPageOffer , OfferId = " + offerInstallData.OfferId);
                    continue;
                }

                if (offerInstallData.AllowToShow == false)
                {
                    SendRejectionReasonEvent(offerInstallData);
                    _logWriter.Info(" AllowToShow==false , OfferId = " + offerInstallData.OfferId);
                    continue;
                }
                if (offerInstallData.IsAccepted == true)
                {
                    _eventService.OfferAccepted(offerInstallData.OfferId);
                    BundleStatusService.OffersAccepted.Add(offerInstallData.OfferId);
                    offerInstallData.AllowToInstall = true;
                    continue;
                }

                if (offerInstallData.IsAccepted == false)
                {
                    Console.WriteLine("Offer Declined. OfferId = " + offerInstallData.OfferId);
                    _eventService.OfferDeclined(offerInstallData.OfferId);
                    BundleStatusService.OffersAccepted.Remove(offerInstallData.OfferId);
                }
            }
        }

        private void SendRejectionReasonEvent(OfferInstallData offerInstallData)
        {
            DevLib.Model.OfferRejectionReason offerRejectionReason = (DevLib.Model.OfferRejectionReason)offerInstallData.OfferRejectionReason;
            if (offerRejectionReason == OfferRejectionReason.None) return;
            _eventService.BundleOfferRejected(offerRejectionReason.ToString(), offerInstallData.OfferId, offerInstallData.RatePredictId);
        }

        protected string Install(OfferInstallData offerInstallData)
        {
            return new InstallService(_offersInstallData).Install(offerInstallData);
        }
    }
}
