// Stand-in for the ad service, which is not rebuilt here: the banner view takes its ad unit and request and shows no ad.
using Android.Content;

namespace Android.Gms.Ads
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdView : Android.Views.View
    {
        public AdView(Context context) : base(context) { }
        public string AdUnitId { get; set; }
        public AdSize AdSize { get; set; }
        /// <summary>The request loaded, if any.</summary>
        public AdRequest Request { get; private set; }
        public void LoadAd(AdRequest request) => Request = request;
    }
}
