/*
 * Each test launches the menu on a fresh data folder and drives scene.purchaser, either directly
 * or through the shop buttons. The store declines every purchase made from a button, so completed
 * purchases are simulated by calling ProcessPurchase with an event built by Purchase. Menu.Log
 * captures what the purchaser writes to the console.
 */
using System.IO;
using System.Linq;
using UnityEngine.Purchasing;
using Xunit;

// The shop's purchases through the store, which answers unpaid unless a test completes a purchase.
public class ShopTests
{
    /// <summary>
    /// Created anew for each test, so the leaderboards file starts absent.
    /// </summary>
    private string folder = Menu.FreshDataFolder();

    private static PurchaseEventArgs Purchase(string id) {
        // Builds a completed-purchase event for the product id, with blank price metadata.
        return new PurchaseEventArgs(new Product(new ProductDefinition(id), new ProductMetadata("", "")));
    }

    private string Leaderboards() {
        return File.ReadAllText(Path.Combine(folder, "leaderboards.txt"));
    }

    [Fact]
    public void StorePricesAreWrittenOnTheShopButtons() {
        MainMenuScene scene = Menu.Launch();
        string[] ids = { "cash5m", "cash50m", "cash500m", "cash1b", "hyperlooptrain" };
        Product[] products = new Product[ids.Length];
        for (int i = 0; i < ids.Length; i++) {
            // Prices run from 1.99 to 5.99 in product order, so each button's label can be matched
            // to its product.
            products[i] = new Product(new ProductDefinition(ids[i]), new ProductMetadata("USD", (i + 1) + ".99"));
        }
        StoreController store = new StoreController(scene.purchaser, new ProductCollection(products));

        scene.purchaser.OnInitialized(store, store);

        // Each label is the currency code followed by the price with no space. The hyperloop
        // button shows the hyperlooptrain product.
        Assert.Equal(new[] { "USD1.99", "USD2.99", "USD3.99", "USD4.99", "USD5.99" },
            new[] { "cash5m", "cash50m", "cash500m", "cash1b", "hyperloop" }.Select(command => scene.Label(command)));
    }

    [Fact]
    public void TheMenuLoadedAgainIsTheStoresListener() {
        Menu.Launch();

        MainMenuScene scene = Menu.Launch();

        // Without a store initialization, the reloaded menu leaves the price labels blank.
        Assert.Equal("", scene.Label("cash5m"));
        Assert.Equal("", scene.Label("hyperloop"));
    }

    [Fact]
    public void APurchaseFromTheShopComesBackUnpaid() {
        MainMenuScene scene = Menu.Launch();

        string log = Menu.Log(() => scene.Click("shop", "cash5m"));

        Assert.Contains("Purchasing product asychronously: 'cash5m'", log);
        Assert.Contains("OnPurchaseFailed: FAIL. Product: 'cash5m', PurchaseFailureReason: PaymentDeclined", log);
        Assert.Equal(0, Stats.GetMoney());
    }

    [Fact]
    public void ACompletedCashPurchaseAddsTheCashAndReportsItToTheLeaderboard() {
        MainMenuScene scene = Menu.Launch();
        // The leaderboard already holds 1,000,000, so the 5,000,000 pack reports a total of
        // 6,000,000.
        File.WriteAllText(Path.Combine(folder, "leaderboards.txt"), "LEADERBOARD_CASH_PURCHASED_ID=1000000\n");

        Assert.Equal(PurchaseProcessingResult.Complete, scene.purchaser.ProcessPurchase(Purchase("cash5m")));

        Assert.Equal("Funds:\n<color=green>$5,000,000</color>", scene.Funds());
        Assert.Equal(5000000, Stats.GetMoney());
        Assert.Contains("LEADERBOARD_CASH_PURCHASED_ID=6000000", Leaderboards());

        // 2,000,000,000 plus the 1,000,000,000 pack is reported as 3,000,000,000, past
        // int.MaxValue, so the leaderboard total is not held to the funds limit.
        File.WriteAllText(Path.Combine(folder, "leaderboards.txt"), "LEADERBOARD_CASH_PURCHASED_ID=2000000000\n");
        scene.purchaser.ProcessPurchase(Purchase("cash1b"));
        Assert.Contains("LEADERBOARD_CASH_PURCHASED_ID=3000000000", Leaderboards());
    }

    [Fact]
    public void ACompletedHyperloopPurchaseUnlocksTrainFour() {
        MainMenuScene scene = Menu.Launch();

        scene.purchaser.ProcessPurchase(Purchase("hyperlooptrain"));

        Assert.True(Stats.IsHyperloopUnlocked());
        Assert.Equal("Sold!", scene.Label("hyperloop"));
        Assert.Equal("hyperloop: the button is not interactable", scene.Command("hyperloop"));
        // Unlocking the hyperloop leaves the last selected train at 1.
        Assert.Equal(1, Stats.GetLastTrainId());
        scene.Click("start", "next", "next", "next");
        Assert.Equal("Sold!", scene.Label("buy"));
    }

    [Fact]
    public void ACashPackIsRefusedBeforeTheStoreWhenItWouldPassTheFundsLimit() {
        MainMenuScene scene = Menu.Launch();
        Stats.SetMoney(int.MaxValue - 5000000);

        string log = Menu.Log(() => scene.Click("shop", "cash5m"));

        // An empty log shows the purchase was refused without reaching the store.
        Assert.Empty(log);
    }

    [Fact]
    public void AnUnknownProductChangesNothingAndRestoreIsNotSupportedHere() {
        MainMenuScene scene = Menu.Launch();
        Stats.SetMoney(100);

        string log = Menu.Log(() => scene.purchaser.ProcessPurchase(Purchase("gold")));
        Assert.Contains("ProcessPurchase: FAIL. Unrecognized product: 'gold'", log);
        Assert.Equal(100, Stats.GetMoney());
        // An unrecognized product leaves the funds unchanged and writes no leaderboard file.
        Assert.False(File.Exists(Path.Combine(folder, "leaderboards.txt")));

        // On this platform the restore button is hidden, and RestorePurchases only logs that
        // restoring is unsupported.
        Assert.Equal("restore: the button is hidden", scene.Command("restore"));
        log = Menu.Log(() => scene.purchaser.RestorePurchases());
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform. Current = LinuxPlayer", log);
    }
}
