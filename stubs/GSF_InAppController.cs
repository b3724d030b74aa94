// Stand-in for the in-app store: it always answers unpaid. Nothing is bought or restored and no
// flag is set; each call prints one line.
using System;

public class GSF_InAppController
{
    static GSF_InAppController instance;

    public static GSF_InAppController Instance
    {
        get
        {
            if (instance == null) instance = new GSF_InAppController();
            return instance;
        }
    }

    public void BuyInAppProduct(int index)
    {
        Console.WriteLine("[InApp] BuyInAppProduct " + index + ": not paid, nothing bought");
    }

    public void RestorePurchases()
    {
        Console.WriteLine("[InApp] RestorePurchases: no purchases to restore");
    }
}
