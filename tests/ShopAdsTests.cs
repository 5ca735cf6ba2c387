/*
 * Rewarded ads through AdsHelper and the in-app shop through NewIAPShop are tested on scenes built
 * with the Scene helpers after a UnityHost.Reset, which each test calls directly or through Shop.
 * BootAds adds the ad network, audio and scene controller beside the boot GameManager. Unless told
 * not to, it then steps half a second so Start and the Inits run. The shop tests register products
 * in AppStore and make pack scriptables that each carry four sized slot prefabs and a backup pack.
 * They give the shop a two-area layout and let IAPManager set it up before ShowSlots places the
 * slots. Assertions read the static fakes (Advertisement, AppStore, AnalyticsController) and
 * PlayerData.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;
using static Scene;

// The shop and ads group: rewarded ads, the in-app shop and its slots.
public class ShopAdsTests
{
    // The boot scene with the ad network, audio and scene controller; the Inits have run unless asked not to.
    static AdsHelper BootAds(bool run = true, params (string, object)[] gameManager)
    {
        // The tuples go onto GameManager before it is activated, which is how tests pass
        // _rewardMultiplier and skipAds.
        Scene.Boot(gameManager);
        Scene.Add<AnalyticsManagerV2>("AnalyticsV2");
        Scene.Add<AudioManager>("Audio");
        Scene.Add<SceneController>("Scenes");
        Scene.Add<UnityAdNetwork>("UnityAds");
        var ads = Scene.Add<AdsHelper>("Ads");
        // With run false no frame is stepped, so Start and the Inits have not run; the no-ad test
        // depends on that state.
        if (run) UnityHost.Run(0.5f);
        return ads;
    }

    /// <summary>
    /// Reads a private bool of the AudioManager singleton by name, here _fxMuted or _musicMuted.
    /// </summary>
    static bool Muted(string field) => UnityHost.Get<bool>(AudioManager.Instance, field);

    [Fact]
    public void RewardedAdGrantsMultipliedCoinsAndATicketWhilePausedAndMuted()
    {
        UnityHost.Reset();
        DataCollectionSettings.IsAllowedToShowTargetedAds = true;
        // FX is on and music off before boot, so the test can see that after the ad only FX is
        // unmuted and music stays muted.
        PlayerPrefs.SetInt("SoundFXEnabled", 1);
        PlayerPrefs.SetInt("MusicEnabled", 0);
        // A multiplier of 2 turns the 50-coin reward below into 100.
        var ads = BootAds(true, ("_rewardMultiplier", 2));
        // Boot sent exactly one metadata entry, and its consent mirrors the flag set above.
        Assert.Equal("true", Advertisement.MetaDataSent.Single().Get("consent"));

        bool rewarded = false;
        // Arguments are placement, reward type, source, amount 50, the reward callback, no skipped
        // callback, and the id that Advertisement.Shown records.
        ads.ShowRewardedAd("coins", Utils.AdRewardType.Coins, "MatchEnd", 50, () => rewarded = true, null, "rewardedVideo");
        // While the ad plays, the game is paused and both audio channels are muted; the result
        // only arrives on the next frame.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Muted("_fxMuted") && Muted("_musicMuted"));
        UnityHost.Frame();

        Assert.True(rewarded);
        Assert.Equal(new[] { "rewardedVideo" }, Advertisement.Shown);
        Assert.Equal(1f, Time.timeScale);
        // 50 × 2 = 100 coins, reported as the Income amount and already written to PlayerData.dat,
        // so the reward is saved and not only held in memory.
        Assert.Equal(100, GameManager.Instance.PlayerData.coins);
        Assert.Equal("100", AnalyticsController.Events.Single(e => e.Name == "Income").Parameters["Amount"]);
        using (var file = File.OpenRead(Path.Combine(Application.persistentDataPath, "PlayerData.dat")))
            Assert.Equal(100, ((PlayerData)new BinaryFormatter().Deserialize(file)).coins);
        Assert.False(Muted("_fxMuted"));
        Assert.True(Muted("_musicMuted"));

        // A tickets reward with amount 5 adds one ticket here and leaves coins at 100.
        ads.ShowRewardedAd("ticket", Utils.AdRewardType.Tickets, "Tickets", 5);
        UnityHost.Frame();
        Assert.Equal(1, GameManager.Instance.PlayerData.tickets);
        Assert.Equal(100, GameManager.Instance.PlayerData.coins);
    }

    [Fact]
    public void SkippedAdRunsOnlyTheSkippedCallback()
    {
        UnityHost.Reset();
        var ads = BootAds();
        // The fake's next ad reports Skipped instead of a finished view.
        Advertisement.NextResult = ShowResult.Skipped;
        string ran = "";
        ads.ShowRewardedAd("coins", Utils.AdRewardType.Coins, "MatchEnd", 50, () => ran += "reward", () => ran += "skipped");
        UnityHost.Frame();
        // Only the skipped callback ran, no coins were given, and time runs again.
        Assert.Equal("skipped", ran);
        Assert.Equal(0, GameManager.Instance.PlayerData.coins);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void NoAdRunsTheSkippedCallbackElseTheNotAvailableOne()
    {
        UnityHost.Reset();
        var ads = BootAds(run: false);
        string ran = "";
        // Before any frame has run, the first call falls back to its skipped callback; the second
        // has none, so its not-available callback runs, and no ad is shown either time.
        ads.ShowRewardedAd("coins", Utils.AdRewardType.Coins, "A", 50, () => ran += "reward,", () => ran += "skipped,", "", () => ran += "none,");
        ads.ShowRewardedAd("coins", Utils.AdRewardType.Coins, "B", 50, () => ran += "reward,", null, "", () => ran += "none,");
        Assert.Equal("skipped,none,", ran);
        Assert.Empty(Advertisement.Shown);
    }

    [Fact]
    public void SkipAdsRewardsAtOnceOnlyInDebugBuilds()
    {
        UnityHost.Reset();
        // skipAds grants the 30 coins at once, with no ad, while Debug.isDebugBuild is true.
        var ads = BootAds(true, ("skipAds", true));
        ads.ShowRewardedAd("coins", Utils.AdRewardType.Coins, "MatchEnd", 30);
        Assert.Equal(30, GameManager.Instance.PlayerData.coins);
        Assert.Empty(Advertisement.Shown);

        // Outside a debug build the flag is ignored, so coins stay at 30 until the ad completes on
        // the next frame, giving 60.
        Debug.isDebugBuild = false;
        ads.ShowRewardedAd("coins", Utils.AdRewardType.Coins, "MatchEnd", 30);
        Assert.Equal(30, GameManager.Instance.PlayerData.coins);
        UnityHost.Frame();
        Assert.Single(Advertisement.Shown);
        Assert.Equal(60, GameManager.Instance.PlayerData.coins);
    }

    [Fact]
    public void ChangedConsentIsSentBeforeTheNextAd()
    {
        UnityHost.Reset();
        DataCollectionSettings.IsAllowedToShowTargetedAds = true;
        var ads = BootAds();
        // Consent is turned off after boot, so the change can only be sent with the next
        // ShowRewardedAd.
        DataCollectionSettings.IsAllowedToShowTargetedAds = false;
        ads.ShowRewardedAd("coins", Utils.AdRewardType.None, "MatchEnd");
        // Two metadata sends: "true" at boot and "false" just before this ad.
        Assert.Equal(new object[] { "true", "false" }, Advertisement.MetaDataSent.Select(m => m.Get("consent")));
    }

    // ---- The shop ----

    static AnimationScriptable Anim(float from, float to)
    {
        // Scales uniformly from one value to another; Anim(0, 1) grows a slot in and Anim(1, 0)
        // shrinks it out or closes its details.
        var a = ScriptableObject.CreateInstance<AnimationScriptable>();
        UnityHost.Set(a, "_fromScale", Vector3.one * from);
        UnityHost.Set(a, "_toScale", Vector3.one * to);
        return a;
    }

    // A slot prefab: a buy button, a price label and a closed detail view holding a particle element.
    static IAPSlot SlotPrefab(string name, IAPPackID id)
    {
        var go = new GameObject(name);
        go.AddComponent<RectTransform>();
        var slot = go.AddComponent<IAPSlot>();
        var details = Child(go, "Details");
        // Details start inactive; OpenIAPSlot shows them and plays the particle element registered
        // below.
        details.SetActive(false);
        var fx = Child(details, "Fx");
        fx.AddComponent<ParticleSystem>();
        UnityHost.Set(slot, "_iapPackID", id);
        UnityHost.Set(slot, "_details", details);
        UnityHost.Set(slot, "_closeAnimation", Anim(1, 0));
        UnityHost.Set(slot, "_shopElements", new IapShopElement[] { fx.AddComponent<ParticleSystemIAPShopElement>() });
        // The first button and the first price Text are what the tests click and read.
        slot.Interactions = new List<Button> { Child(go, "Buy").AddComponent<Button>() };
        slot.Prices = new List<Text> { Child(go, "Price").AddComponent<Text>() };
        return slot;
    }

    static IAPInfo Info(string sku, bool nonConsumable, int minutes = 0)
    {
        var info = ScriptableObject.CreateInstance<IAPInfo>();
        // The explicit sku string ties this info to the AppStore product of that name; minutes
        // stays 0 except in the timed-offer test, which uses 1.
        UnityHost.Set(info, "_skuEnum", SKUEnum.sku_custom);
        UnityHost.Set(info, "_sku", sku);
        UnityHost.Set(info, "_nonConsumable", nonConsumable);
        UnityHost.Set(info, "minutesTheOfferLasts", minutes);
        return info;
    }

    static IAPShopPackPrefabsScriptable Pack(IAPPackID id, IAPInfo info, IAPShopPackPrefabsScriptable backup)
    {
        var pack = ScriptableObject.CreateInstance<IAPShopPackPrefabsScriptable>();
        UnityHost.Set(pack, "_iapPackID", id);
        UnityHost.Set(pack, "_info", info);
        // The backup pack takes over this pack's slot once a non-consumable is bought or its time
        // ends; in these tests it is always the coins pack.
        UnityHost.Set(pack, "_backupBack", backup);
        // Each size gets its own prefab named "<id>-<Size>", stored in "_small", "_wide", "_tall"
        // or "_large", so Slots can tell which pack and which size were placed.
        foreach (var size in new[] { "Small", "Wide", "Tall", "Large" })
            UnityHost.Set(pack, "_" + size.ToLower(), SlotPrefab(id + "-" + size, id));
        return pack;
    }

    static AnchorPoints Area(float minX, float maxX, float minY, float maxY) =>
        new AnchorPoints { _minX = minX, _maxX = maxX, _minY = minY, _maxY = maxY };

    // Store: "coins" (consumable) and "champ" (non-consumable, backup coins); "starter" is not on sale (backup coins).
    // Layout: a large area asking for the starter pack, a small one asking for champ. Built by IAPManager, then shown.
    static NewIAPShop Shop(int champMinutes = 0)
    {
        UnityHost.Reset();
        Scene.Boot();
        AppStore.AddProduct("coins", 0.99m, "USD");
        AppStore.AddProduct("champ", 4.99m, "USD");
        // Only coins and champ exist in AppStore; starter has no product, so its requested area
        // shows its backup pack.
        IAPInfo coinsInfo = Info("coins", false), champInfo = Info("champ", true, champMinutes), starterInfo = Info("starter", true);
        var coins = Pack(IAPPackID.CoinChallenger, coinsInfo, null);
        var layout = ScriptableObject.CreateInstance<IapLayoutScriptable>();
        // Area 0 spans the full width over the bottom 60% and receives a large prefab; area 1 is
        // the left 40% of the top and receives a small one.
        layout.AnchorPoints = new[] { Area(0, 1, 0, 0.6f), Area(0, 0.4f, 0.6f, 1) };
        var shop = Scene.Add<NewIAPShop>("Shop", ("_layout", layout), ("_slotInAnimation", Anim(0, 1)), ("_slotOutAnimation", Anim(1, 0)),
            ("_iapPackInfos", new[] { coins, Pack(IAPPackID.CoinChampion, champInfo, coins), Pack(IAPPackID.StarterPack, starterInfo, coins) }),
            ("_requestedIAPS", new[] { IAPPackID.StarterPack, IAPPackID.CoinChampion }));
        // Stepping frames lets IAPManager initialize against AppStore and fill the shop before
        // ShowSlots.
        Scene.Add<NewIAPSetup.IAPManager>("IAP", ("_packages", new[] { coinsInfo, champInfo, starterInfo }), ("_shop", shop));
        UnityHost.Run(0.5f);
        shop.ShowSlots();
        return shop;
    }

    static string[] Slots(NewIAPShop shop) =>
        shop.GetComponentsInChildren<IAPSlot>().OrderBy(s => s.SlotID).Select(s => s.name.Replace("(Clone)", "")).ToArray();

    [Fact]
    public void ShopPlacesSizedSlotsAndSwapsAPaidNonConsumableForItsBackup()
    {
        var shop = Shop();
        var bought = Scene.Listen("ItemBought");
        // The starter request shows the coins pack's large prefab, and the champ request shows its
        // small one.
        Assert.Equal(new[] { "CoinChallenger-Large", "CoinChampion-Small" }, Slots(shop));
        var champ = shop.GetComponentsInChildren<IAPSlot>().Single(s => s.SlotID == 1);
        Assert.Equal("4.99 USD", champ.Prices[0].text);
        Assert.Equal(new Vector2(0, 0.6f), ((RectTransform)champ.transform).anchorMin);
        Assert.Equal(Vector3.one, champ.transform.localScale);

        // Clicking before AppStore.Pay buys nothing: no ItemBought and no slot change, even half a
        // second later.
        champ.Interactions[0].onClick.Invoke();
        UnityHost.Run(0.5f);
        Assert.Empty(bought);
        Assert.Equal(new[] { "CoinChallenger-Large", "CoinChampion-Small" }, Slots(shop));

        AppStore.Pay("champ");
        // Once paid, ItemBought:champ is raised during the click itself, before any frame runs.
        champ.Interactions[0].onClick.Invoke();
        Assert.Equal(new[] { "ItemBought:champ" }, bought);
        // Within the next second, the non-consumable's slot becomes the backup coins pack at small
        // size, priced 0.99 USD and fully scaled in.
        UnityHost.Run(1f);
        Assert.Equal(new[] { "CoinChallenger-Large", "CoinChallenger-Small" }, Slots(shop));
        var swapped = shop.GetComponentsInChildren<IAPSlot>().Single(s => s.SlotID == 1);
        Assert.Equal("0.99 USD", swapped.Prices[0].text);
        Assert.Equal(Vector3.one, swapped.transform.localScale);

        // The replaced slot's button raises nothing more.
        champ.Interactions[0].onClick.Invoke();
        Assert.Single(bought);
    }

    [Fact]
    public void PaidConsumableKeepsItsSlot()
    {
        var shop = Shop();
        var bought = Scene.Listen("ItemBought");
        // A consumable purchase raises ItemBought, but its slot stays, unlike champ above.
        AppStore.Pay("coins");
        shop.GetComponentsInChildren<IAPSlot>()[0].Interactions[0].onClick.Invoke();
        UnityHost.Run(1f);
        Assert.Equal(new[] { "ItemBought:coins" }, bought);
        Assert.Equal(new[] { "CoinChallenger-Large", "CoinChampion-Small" }, Slots(shop));
    }

    [Fact]
    public void TimedOfferIsSwappedWhenItsTimeEnds()
    {
        var shop = Shop(champMinutes: 1);
        var ended = Scene.Listen("IAPTimeEnded");
        // champ lasts one minute: after 55 more seconds nothing has ended; after 6 more, the end
        // event names champ and its slot shows the backup.
        UnityHost.Run(55f, 0.5f);
        Assert.Empty(ended);
        UnityHost.Run(6f, 0.5f);
        Assert.Equal(new[] { "IAPTimeEnded:champ" }, ended);
        Assert.Equal(new[] { "CoinChallenger-Large", "CoinChallenger-Small" }, Slots(shop));
    }

    [Fact]
    public void OpenSlotPlaysItsParticlesAndClosesWithTheShop()
    {
        var shop = Shop();
        var slot = shop.GetComponentsInChildren<IAPSlot>()[1];
        // Passing true finds the particle system even though it sits under the inactive details.
        var fx = slot.GetComponentInChildren<ParticleSystem>(true);
        // With no slot open there is nothing to close, so it returns false.
        Assert.False(shop.CloseActiveSlot());

        slot.OpenIAPSlot();
        Assert.True(fx.isPlaying && slot.IsSlotActive);
        Assert.Same(slot, shop.ActiveSlot);
        Assert.Equal("PurchaseOpened", AnalyticsController.Events.Last().Values[0]);

        Assert.True(shop.CloseActiveSlot());
        // After the close animation the particles stop, the slot is inactive and the shop no
        // longer holds it.
        UnityHost.Run(0.5f);
        Assert.False(fx.isPlaying || slot.IsSlotActive);
        Assert.Null(shop.ActiveSlot);
        slot.OpenIAPSlot();
        // Reopening puts the details back at full scale, so the earlier 1→0 close animation does
        // not leave them hidden.
        Assert.Equal(Vector3.one, UnityHost.Get<GameObject>(slot, "_details").transform.localScale);

        // CloseSlots plays the out animation on every slot, leaving each at zero scale.
        shop.CloseSlots();
        UnityHost.Run(0.5f);
        Assert.All(shop.GetComponentsInChildren<IAPSlot>(), s => Assert.Equal(Vector3.zero, s.transform.localScale));
    }
}
