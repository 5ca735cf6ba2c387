/*
 * Singleton that declares ad reward state, such as reward type, coin amount and source strings,
 * plus language and UTC offset strings, with no methods acting on them.
 */
using UnityEngine;
using Com.TorveNor.uChallenge;
using Com.TorveNor.uChallenge.Collections;

public class SuperSonicHelper : SingletonBase<SuperSonicHelper>
{
    private Utils.AdRewardType _currentAdRewardType = Utils.AdRewardType.None;
    public ParticleSystem flyingCoinsParticle;
    private bool _flyingCoinsNeeded = false;
    private bool _interstitialReady = false;

    private int _coinReward = 0;
    private string _from = string.Empty;
    private string _interstitialFrom = string.Empty;
    private string language = "";
    private string utcOffset = "";
}
