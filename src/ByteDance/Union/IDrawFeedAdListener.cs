/*
 * Callback interface reporting a draw-feed load as an error, or as a list of DrawFeedAd objects.
 */
using System.Collections.Generic;

namespace ByteDance.Union
{
    public interface IDrawFeedAdListener
    {
        void OnError(int code, string message);

        void OnDrawFeedAdLoad(IList<DrawFeedAd> ads);
    }
}
