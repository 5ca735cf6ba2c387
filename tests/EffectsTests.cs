/*
 * Checks the coin and ticket counters and the item-get counter on objects built by Obj, with
 * Scene.Boot supplying the PlayerData they read. Each test changes coins or tickets, triggers any
 * animation and steps the simulated host. It then reads the shown count over time, the "+N" text
 * and its alpha, the particle emission, and the bar width with the IAP button offset. Counters are
 * added to inactive objects so their references are set before they enable.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The effects group: coin counters (count-up, flying coins, "+N", bar size, item-get) and motion effects.
public class EffectsTests
{
    // An active object with these components, as a scene holds it.
    private static GameObject Obj(string name, params System.Type[] types)
    {
        var go = new GameObject(name);
        foreach (var t in types) go.AddComponent(t);
        return go;
    }

    private static GameObject Plus() => Obj("Plus", typeof(Text), typeof(ShowCoinUpdate));

    [Fact]
    public void CoinCounter_GainFliesCoins_ShowsPlus_CountsUpInSteps_AndWidensTheBar()
    {
        UnityHost.Reset();
        var gm = Scene.Boot();
        gm.PlayerData.coins = 990;
        var plus = Plus();
        var coin = Obj("Coin", typeof(CoinAnimation));
        var flying = Obj("Flying", typeof(ParticleSystem), typeof(ParticleAttraction));
        var bg = Obj("Bg", typeof(RectTransform));
        var iap = Obj("IAP");
        var go = new GameObject("Counter");
        go.SetActive(false);
        go.AddComponent<Text>();
        var counter = go.AddComponent<CoinCounterAnimation>();
        // Private references are set by field name before activation, so the counter starts with
        // all of them in place.
        UnityHost.Set(counter, "plusCoinsText", plus);
        UnityHost.Set(counter, "coinImage", coin);
        UnityHost.Set(counter, "_flyingCoins", flying);
        UnityHost.Set(counter, "bg", bg);
        UnityHost.Set(counter, "IAPButton", iap);
        go.SetActive(true);
        UnityHost.Frame();
        var text = go.GetComponent<Text>();
        Assert.Equal("990", text.text);

        // PlayerData is raised before PlayCoins, as a real gain would be; the counter then
        // animates from 990 to 1030.
        gm.PlayerData.coins += 40;
        counter.PlayCoins(40);
        var particles = flying.GetComponent<ParticleSystem>();
        Assert.True(particles.isPlaying);
        // A gain of 40 plays the flying coins at an emission rate of 50. The bar is 40 wide for
        // the four-digit total, and the IAP button sits at −43, 3 past the negative width.
        Assert.Equal(50, particles.emission.rate.constantMax);
        Assert.Equal(40, ((RectTransform)bg.transform).sizeDelta.x);
        Assert.Equal(-43, iap.transform.localPosition.x);
        // The count holds until the coins land, between 0.6 and 0.75 s. Then "+40" appears at full
        // alpha and the coin icon is scaled.
        UnityHost.Run(0.6f);
        Assert.Equal("990", text.text); // waits for the coins to land
        UnityHost.Run(0.15f);
        Assert.Equal("+40", plus.GetComponent<Text>().text);
        Assert.Equal(1, plus.GetComponent<Text>().color.a);
        Assert.NotEqual(1, coin.transform.localScale.y);
        // Over 60 frames the shown value must rise steadily through more than 10 values and end on
        // 1030.
        var shown = Enumerable.Range(0, 60).Select(i => { UnityHost.Frame(); return int.Parse(text.text); }).ToList();
        Assert.Equal(1030, shown.Last());
        Assert.True(shown.Distinct().Count() > 10);
        Assert.Equal(shown.OrderBy(v => v), shown);
        // Two more seconds fade the "+N" to alpha 0 and return the coin to scale 1.
        UnityHost.Run(2f);
        Assert.Equal(0, plus.GetComponent<Text>().color.a);
        Assert.Equal(Vector3.one, coin.transform.localScale);
    }

    [Fact]
    public void TicketCounter_ShowsTickets_SizesByDigits_AndFollowsASpendAtOnce()
    {
        UnityHost.Reset();
        var gm = Scene.Boot();
        gm.PlayerData.tickets = 12000;
        var bg = Obj("Bg", typeof(RectTransform));
        var iap = Obj("IAP");
        var go = Obj("Tickets", typeof(Text));
        go.SetActive(false);
        var counter = go.AddComponent<CoinCounterAnimation>();
        counter.useTickets = true;
        counter.bg = (RectTransform)bg.transform;
        counter.IAPButton = iap.transform;
        go.SetActive(true);
        UnityHost.Frame();
        Assert.Equal("12000", go.GetComponent<Text>().text);
        // Five digits give a bar width of 50 and an IAP offset of −53; one digit gives 30.
        Assert.Equal(50, counter.bg.sizeDelta.x);
        Assert.Equal(-53, iap.transform.localPosition.x);

        // Tickets change without a call: one frame later the text and width already match, with no
        // count-down.
        gm.PlayerData.tickets = 5;
        UnityHost.Frame();
        Assert.Equal("5", go.GetComponent<Text>().text);
        Assert.Equal(30, counter.bg.sizeDelta.x);
    }

    // The counter of the item-get animation, at (100, 200), with its item, icon and flying coins.
    private static CoinUpdater Updater(GameObject plus, GameObject item, GameObject image, GameObject flying)
    {
        var go = Obj("Updater", typeof(RectTransform), typeof(Text));
        go.transform.position = new Vector3(100, 200, 0);
        go.SetActive(false);
        var u = go.AddComponent<CoinUpdater>();
        u.plusCoinsText = plus.GetComponent<Text>();
        u.itemToGet = item;
        u.itemImage = image;
        // A null flying argument leaves _flyingCoins unset, for the case without flying coins.
        u._flyingCoins = flying == null ? null : flying.transform;
        go.SetActive(true);
        return u;
    }

    [Fact]
    public void ItemGet_FliesTheItemToTheCounter_PopsIt_AndCountsTheGain()
    {
        UnityHost.Reset();
        var gm = Scene.Boot();
        Scene.Add<AudioManager>("Audio");
        gm.PlayerData.coins = 100;
        var plus = Plus();
        var item = Obj("Item", typeof(RectTransform));
        item.SetActive(false);
        var image = Obj("Image");
        var flying = Obj("Flying", typeof(ParticleSystem), typeof(ParticleAttraction));
        var u = Updater(plus, item, image, flying);
        var text = u.GetComponent<Text>();
        UnityHost.Frame();
        Assert.Equal("100", text.text);

        gm.PlayerData.coins += 25;
        u.getAmount = 25;
        // From Vector2.zero to the counter at x = 100, the item is expected between x = 30 and 70
        // after 1.45 s, so the motion is eased.
        u.runGetAnimation(Vector2.zero);
        Assert.True(item.activeSelf);
        UnityHost.Run(1.45f);
        Assert.InRange(item.transform.position.x, 30, 70); // half way, eased
        // At about 1.8 s the item arrives, hides and returns to the counter's position. The icon
        // pops above 1.1, coins fly at rate 62, and the AudioManager logs the MoneyBang effect.
        UnityHost.Run(0.35f);
        Assert.False(item.activeSelf);
        Assert.Equal(new Vector3(100, 200, 0), item.transform.position);
        Assert.True(image.transform.localScale.x > 1.1f); // the pop
        Assert.True(flying.GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal(62, flying.GetComponent<ParticleSystem>().emission.rate.constantMax);
        Assert.Contains("Play FX MoneyBang", Debug.Logs);
        UnityHost.Run(0.3f);
        Assert.Equal(1, image.transform.localScale.x);
        // The flying coins are moved to (50, 50) so their later return to zero can be observed.
        flying.transform.localPosition = new Vector3(50, 50, 0);
        UnityHost.Run(1.5f);
        Assert.Equal("125", text.text);
        Assert.Equal("+25", plus.GetComponent<Text>().text);
        UnityHost.Run(3f);
        Assert.Equal(Vector3.zero, flying.transform.localPosition);
    }

    [Fact]
    public void CoinUpdater_MissionCoinsCountOnce_AndASpendCountsDownWithoutPlus()
    {
        UnityHost.Reset();
        var gm = Scene.Boot();
        gm.PlayerData.coins = 500;
        // A mission award of 200 is already included in the 500 coins. The first frame must
        // consume it (set to 0) and start the display near 300, then count up once to 500 with
        // "+200".
        gm.coinsAwardedFromMission = 200;
        var plus = Plus();
        var u = Updater(plus, Obj("Item", typeof(RectTransform)), Obj("Image"), null);
        UnityHost.Frame();
        Assert.Equal(0, gm.coinsAwardedFromMission);
        Assert.InRange(int.Parse(u.GetComponent<Text>().text), 300, 310);
        UnityHost.Run(3f);
        Assert.Equal("500", u.GetComponent<Text>().text);
        Assert.Equal("+200", plus.GetComponent<Text>().text);

        // After the "+N" is reset, a spend from 500 to 400 counts down through intermediate values
        // and shows no plus: alpha stays 0.
        plus.GetComponent<ShowCoinUpdate>().Reset();
        gm.PlayerData.coins = 400;
        UnityHost.Frame();
        Assert.InRange(int.Parse(u.GetComponent<Text>().text), 400, 499);
        UnityHost.Run(2f);
        Assert.Equal("400", u.GetComponent<Text>().text);
        Assert.Equal(0, plus.GetComponent<Text>().color.a);
    }
}
