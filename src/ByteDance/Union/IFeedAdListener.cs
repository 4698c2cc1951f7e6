/*
 * Callback interface reporting a feed ad load as an error, or as a list of FeedAd objects.
 */
using System.Collections.Generic;

namespace ByteDance.Union
{
    public interface IFeedAdListener
    {
        void OnError(int code, string message);

        void OnFeedAdLoad(IList<FeedAd> ads);
    }
}
