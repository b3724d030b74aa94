// Stand-in for the ConsoliAds ad network: no ads are fetched or shown; each call prints one line.
// The more-games and store addresses are this stand-in's settings.
using System;

public class ConsoliAds
{
    static ConsoliAds instance;
    public bool hideAds;
    public string moreFunURL = "https://example.com/more-games";
    public string rateUsURL = "https://example.com/store/taxi";

    public static ConsoliAds Instance
    {
        get
        {
            if (instance == null) instance = new ConsoliAds();
            return instance;
        }
    }

    public void ShowInterstitial(int sequence)
    {
        Console.WriteLine("[ConsoliAds] ShowInterstitial " + sequence);
    }

    public void ShowBanner(int sequence)
    {
        Console.WriteLine("[ConsoliAds] ShowBanner " + sequence);
    }

    public void HideBanner()
    {
        Console.WriteLine("[ConsoliAds] HideBanner");
    }

    public string MoreFunURL()
    {
        return moreFunURL;
    }

    public string RateUsURL()
    {
        return rateUsURL;
    }
}
