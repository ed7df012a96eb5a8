/*
 * Declares an exception type with the standard message and inner-exception constructors, plus an
 * installer contract that takes a list of offer install data and a wizard configuration and
 * returns a string.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using DevLib.Model;
using System;
using OfferServiceSDK.WizardFramework;

namespace OfferServiceSDK.Service {
    /// <summary>
    /// Offer service not found exception
    /// </summary>
    class OfferNotFoundException : Exception {
        public OfferNotFoundException() {
        }
        public OfferNotFoundException(string message) : base(message) {
        }
        public OfferNotFoundException(string message, Exception innerException) : base(message, innerException) {
        }
        /// <summary>
        /// Lets the exception be rebuilt from serialized data.
        /// </summary>
        protected OfferNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context) {
        }
    }
    public interface IOfferInstallationService {
        string Install(List<OfferInstallData> offersInstallData, WizardConfig wizardConfig);
    }
}
