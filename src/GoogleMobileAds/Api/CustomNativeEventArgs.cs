using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Define Ad Custom Native Args.
    /// </summary>
    public class CustomNativeEventArgs : EventArgs
    {
/// <summary>
/// Parameterless; nativeAd stays null until it is assigned after construction.
/// </summary>
public CustomNativeEventArgs()
        { 
        }
        /// <summary>
        /// Gets or sets the Ad related to this event.
        /// </summary>
    public CustomNativeTemplateAd nativeAd { get; set; }
    }
}
