using System;
namespace CyraTo.Common
{
    /// <summary>
    /// Arguments of the IAdUnitNotifier ad events; they carry nothing beyond EventArgs.
    /// </summary>
    public class EventParamsAd : EventArgs
    {
    }
}
