/*
 * Drives a UI fill bar from a car behaviour's jump charge or shoot charge, chosen per bar in the
 * inspector. Init must run before Update can use the cached bar width and effect position. In
 * Start the bar destroys its own GameObject unless the match mode is SecretSoccer or Tournament.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class SecretSoccerBar : MonoBehaviour {
    enum BarType {
        ShootCharge,
        JumpCharge
    }

    [SerializeField]
    BarType _barType;

    [SerializeField]
    Image _barFill;

    [SerializeField]
    int _player;

    [SerializeField]
    SecretSoccerCarBehaviour _ssCB;

    [SerializeField]
    GameObject _rechargeParticleEffect;

    // Will be used, if there's an effect attached.
    RectTransform effectRect;
    float width;
    /// <summary>
    /// Left edge of the fill relative to its centre. A 200-wide bar gives (-100, 0), and a 0.25
    /// fill then puts the effect at (-50, 0).
    /// </summary>
    Vector2 barPointLocation;

    public int Player {
        get {
            return _player;
        }
    }

    public void Init(SecretSoccerCarBehaviour ssCB) {
        _ssCB = ssCB;

        if (_rechargeParticleEffect != null) {
            effectRect = _rechargeParticleEffect.GetComponent<RectTransform>();
        }
        width = _barFill.GetComponent<RectTransform>().rect.width;
        barPointLocation = Vector2.zero;
        barPointLocation.x -= width /2f;
    }

    void Start () {
        if ((SingletonBase<GameManager>.Instance.matchSettings.gameMode != Utils.GameMode.SecretSoccer) &&
            (SingletonBase<GameManager>.Instance.matchSettings.gameMode != Utils.GameMode.Tournament)) {
            Destroy(gameObject);
        }
    }

    void Update () {
        // Nothing updates until a car behaviour is assigned, either by Init or in the inspector.
        if (_ssCB != null) {
            switch(_barType) {
                case BarType.JumpCharge:
                    // Jump charge is divided by 100 before use, while the shoot charge below is
                    // assigned unscaled.
                    _barFill.fillAmount = Mathf.Clamp01(_ssCB._jumpCharge / 100);
                    if (_rechargeParticleEffect != null) {
                        // The recharge effect shows only in HyperMode while the bar is under 0.99,
                        // and it follows the fill's leading edge.
                        if (_barFill.fillAmount < .99 && SingletonBase<GameManager>.Instance.matchSettings.rules == Utils.SpecialRules.HyperMode) {
                            _rechargeParticleEffect.SetActive(true);
                            effectRect.anchoredPosition = barPointLocation + new Vector2(width * _barFill.fillAmount, 0);
                        } else {
                            _rechargeParticleEffect.SetActive(false);
                        }
                    }
                    break;
                case BarType.ShootCharge:
                    _barFill.fillAmount = _ssCB._shootCharge;
                    break;
                default:
                    break;
            }
        }
	}
}
