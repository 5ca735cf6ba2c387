/*
 * Fills a UI Image to show one player's jump or power-shot resource. While the component is
 * enabled, it listens to the car event chosen by its resource type. On each event for the
 * configured player, the fill is set to the reported value divided by the matching maximum in the
 * sending car's data.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameplayResourceBar : MonoBehaviour
{
    #region Inspector

    [SerializeField]
    private PlayerType _player;

    [SerializeField]
    private GameplayResourceType _gameplayResourceType;

    #endregion

    #region Member Variables

    private Image _barImage;

    #endregion

    #region Monobehaviour

    private void OnEnable()
    {
        SubscribeToGameplayResource(true);
    }

    private void OnDisable()
    {
        SubscribeToGameplayResource(false);
    }

    private void Start()
    {
        _barImage = GetComponent<Image>();
    }

    #endregion

    /// <summary>
    /// Always unsubscribes first, so repeated enables never attach the handler twice; with false it
    /// only removes it. Any other resource type attaches to nothing.
    /// </summary>
    private void SubscribeToGameplayResource(bool subscribe)
    {
        switch (_gameplayResourceType)
        {
            case GameplayResourceType.JumpPower:
                Car.OnJumpValueChanged -= OnGameplayResourceChange;
                if (subscribe)
                {
                    Car.OnJumpValueChanged += OnGameplayResourceChange;
                }
                break;
            case GameplayResourceType.PowerShotCharge:
                Car.OnPowerShotChanged -= OnGameplayResourceChange;
                if (subscribe)
                {
                    Car.OnPowerShotChanged += OnGameplayResourceChange;
                }
                break;
            default:
                break;
        }
    }

    private void OnGameplayResourceChange(Car sender, PlayerType playerType, float value)
    {
        // OnEnable subscribes before Start runs, so an event can arrive before the image is
        // cached; it is fetched here in that case.
        if (_barImage == null)
        {
            _barImage = GetComponent<Image>();
        }

        if (_player == playerType)
        {
            switch (_gameplayResourceType)
            {
                case GameplayResourceType.JumpPower:
                    // For example, a jump value of 3 with a maximum of 6 gives a fill of 0.5.
                    _barImage.fillAmount = value / sender.SuperSoccerCarData.MaxSuperJumpCharge;
                    break;
                case GameplayResourceType.PowerShotCharge:
                    _barImage.fillAmount = value / sender.SuperSoccerCarData.MaxSuperShotCharge;
                    break;
                default:
                    break;
            }
        }
    }
}
