// Stand-in for the native-plugin binding's store-review prompt: it prints that a review was asked.
using System;

public static class NPBinding
{
    public static readonly Utility Utility = new Utility();
}

public class Utility
{
    public readonly RateMyApp RateMyApp = new RateMyApp();
}

public class RateMyApp
{
    public void AskForReviewNow()
    {
        Console.WriteLine("[Review] AskForReviewNow");
    }
}
