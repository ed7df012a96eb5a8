using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

using DevLib.Model;
using Microsoft.Win32;

namespace DevLib.Services
{
    public interface IOfferService
    {
        void SetOfferInstallData(List<OfferInstallData> offersInstallData);
        void SetLastTimeOfferShown(string registryName);
        void ShowOfferUrl();
    }

    public class OfferService : IOfferService
    {
        private const string OffersShownKey = @"Software\DevLib\OffersShown";

        private List<OfferInstallData> _offersInstallData = new List<OfferInstallData>();

        public static OfferService Instance { get; } = new OfferService();

        public void SetOfferInstallData(List<OfferInstallData> offersInstallData)
        {
            _offersInstallData = offersInstallData ?? new List<OfferInstallData>();
        }

        /// <summary>
        /// Records when the offer was last shown (HKCU, value named after the offer, UTC time).
        /// </summary>
        public void SetLastTimeOfferShown(string registryName)
        {
            using (var key = Registry.CurrentUser.CreateSubKey(OffersShownKey))
            {
                key.SetValue(registryName ?? "", DateTime.UtcNow.ToString("o"));
            }
        }

        /// <summary>
        /// Opens the page of each web page offer among the offers set by <see cref="SetOfferInstallData"/>.
        /// </summary>
        public void ShowOfferUrl()
        {
            foreach (var offer in _offersInstallData.Where(o => o.OfferType == (int)OfferTypes.WebPageOffer
                                                               && !string.IsNullOrEmpty(o.OfferDownloadUrl)))
            {
                Process.Start(offer.OfferDownloadUrl);
            }
        }
    }
}
