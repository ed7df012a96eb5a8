namespace GAMeasurement.Payloads
{
    /// <summary>
    /// Application screen view ("appview"). Only the application name is mandatory.
    /// </summary>
    public class AppScreenTrackingPayload : BasicPayload
    {
        [PayloadProperty(IsRequired = true, MappedName = "t")]
        public override string HitType { get { return "appview"; } }

        /// <summary>
        /// Gets or sets the application name.
        /// </summary>
        [PayloadProperty(IsRequired = true, MappedName = "an")]
        public string AppName { get; set; }
        /// <summary>
        /// Gets or sets the application version.
        /// </summary>
        [PayloadProperty(IsRequired = false, MappedName = "av")]
        public string AppVersion { get; set; }
        /// <summary>
        /// Gets or sets the screen name.
        /// </summary>
        [PayloadProperty(IsRequired = false, MappedName = "cd")]
        public string ScreenName { get; set; }
        /// <summary>
        /// Gets or sets the viewport size, i.e. the part of the window that is used to display the app.
        /// </summary>
        [PayloadProperty(IsRequired = false, MappedName = "vp")]
        public string ViewportSize { get; set; }
    }
}
