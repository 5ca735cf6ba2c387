using Purchasing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Utils;

public class SportsBobbleHeadManager : MonoBehaviour
{
    public GameObject Graphics;

    public SportsBobbleHeadBubble Bubble;

    public GameObject playMissionButton;

    public GameObject Bubbles;

    public GameObject Buttons;

    private Utils.PromotionItem pitem;

    public void SetupLayout()
    {
        if (GameManager.Instance.IsTabletResolution())
        {
            Bubbles.transform.localPosition = new Vector3(11f, 19f, 0f);
            Buttons.transform.localPosition = new Vector3(78f, -36f, 0f); ;
            Graphics.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
            Graphics.transform.localPosition = new Vector3(75f, -35f, 0f);
        }
    }

    public void SetupLayoutChallengesView()
    {
        if (GameManager.Instance.IsTabletResolution())
        {
            Bubbles.transform.localPosition = new Vector3(20f, 11.5f, 0f);
            Buttons.transform.localPosition = new Vector3(87f, -43.5f, 0f); ;
            Graphics.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
            Graphics.transform.localPosition = new Vector3(75f, -35f, 0f);
        }
    }

    public bool Setup()
    {
        GameManager.Instance.PromotionManager.SetupNextPromotionItem();
        if (GameManager.Instance.PromotionManager.IsNextPromotionItemAvailable())
        {
            pitem = GameManager.Instance.PromotionManager.GetNextPromotionItem();
            SetupSpeechBubble();
            GameManager.Instance.PromotionManager.ConsumeNextPromotionItem();
            return true;
        }
        return false;
    }

    public void SetMissionTexts(string title, string[] titleReplace, string desc, string[] descReplace, string addToDesc = "")
    {
        if(addToDesc == string.Empty)
        {
            Bubble.GetComponent<SportsBobbleHeadBubble>().RewardBubble.transform.GetChild(0).GetComponent<LocalizedLabel>().SetKey(title, titleReplace);
            Bubble.GetComponent<SportsBobbleHeadBubble>().RewardBubble.transform.GetChild(1).GetComponent<LocalizedLabel>().SetKey(desc, descReplace);
            Bubble.GetComponent<SportsBobbleHeadBubble>().RewardBubbleIpad.transform.GetChild(0).GetComponent<LocalizedLabel>().SetKey(title, titleReplace);
            Bubble.GetComponent<SportsBobbleHeadBubble>().RewardBubbleIpad.transform.GetChild(1).GetComponent<LocalizedLabel>().SetKey(desc, descReplace);
        }
        else
        {
            Bubble.GetComponent<SportsBobbleHeadBubble>().RewardBubble.transform.GetChild(0).GetComponent<LocalizedLabel>().SetKey(title, titleReplace);
            Bubble.GetComponent<SportsBobbleHeadBubble>().RewardBubbleIpad.transform.GetChild(0).GetComponent<LocalizedLabel>().SetKey(title, titleReplace);

            GameObject.Destroy(Bubble.GetComponent<SportsBobbleHeadBubble>().RewardBubble.transform.GetChild(1).GetComponent<LocalizedLabel>());
            GameObject.Destroy(Bubble.GetComponent<SportsBobbleHeadBubble>().RewardBubbleIpad.transform.GetChild(1).GetComponent<LocalizedLabel>());
            Bubble.GetComponent<SportsBobbleHeadBubble>().RewardBubble.transform.GetChild(1).GetComponent<Text>().text = LocalizationManager.Instance.GetString(desc) + addToDesc;
            Bubble.GetComponent<SportsBobbleHeadBubble>().RewardBubbleIpad.transform.GetChild(1).GetComponent<Text>().text = LocalizationManager.Instance.GetString(desc) + addToDesc;
        }
    }

    public UnityEngine.UI.Button SetButton(SportsBobbleHeadBubble.BubbleButton type)
    {
        return Bubble.GetComponent<SportsBobbleHeadBubble>().SetupButtons(type);
    }

    public void SetBubble(SportsBobbleHeadBubble.SpeechBubble type)
    {
        Bubble.GetComponent<SportsBobbleHeadBubble>().SetSpeechBubble(type);
    }

    public UnityEngine.UI.Button ActivateButton(SportsBobbleHeadBubble.BubbleButton type)
    {
        return Bubble.GetComponent<SportsBobbleHeadBubble>().ActivateButton(type);
    }

    public void ShowBubble(int show)
    {
        Bubble.gameObject.SetActive(show == 1);
        if (show == 1)
        {
            Bubble.gameObject.SetActive(true);
            SetState((int)SportsBobbleHead.State.Talking);
        }
        else
        {
            Bubble.gameObject.SetActive(false);
            SetState((int)SportsBobbleHead.State.Nodding);
        }     

        var mnh = FindObjectOfType<MenuHandler>();
        if (mnh != null)
        {
            var missionselect = mnh.GetMenu(Menus.MissionSelection);
        }
    }

    public void OnClickTrophy()
    {
    }

    private void SetState(int state)
    {
        GetComponent<Animator>().SetInteger("State", state);
    }

    private void SetupSpeechBubble()
    {
        Bubble.gameObject.SetActive(false);
        if (pitem != null)
        {
            if(pitem.id == 98)
            {
                SetBubble(SportsBobbleHeadBubble.SpeechBubble.Onboard);
                var button = SetButton(SportsBobbleHeadBubble.BubbleButton.DailyChallenge);
                button.onClick.AddListener(OnClickAddTickets); ;

                Utils.SingletonBase<OnboardingBlackLayerV2>.Instance.AddToHighlight(button.gameObject);
                Utils.SingletonBase<OnboardingBlackLayerV2>.Instance.AddToHighlight(Graphics);
                Utils.SingletonBase<OnboardingBlackLayerV2>.Instance.AddToHighlight(Bubble.gameObject);
            }
            else if (pitem.id == 99)
            {
                SetBubble(SportsBobbleHeadBubble.SpeechBubble.CrossPromo);
                SetButton(SportsBobbleHeadBubble.BubbleButton.DailyChallenge).onClick.AddListener(()=> { OnClickMission(); });
                Bubble.SetupText(pitem.textKeys[0], false);
            }
            else if (pitem.id == 100)
            {
                SetBubble(SportsBobbleHeadBubble.SpeechBubble.Normal);
                SetButton(SportsBobbleHeadBubble.BubbleButton.Out).onClick.AddListener(OnClickWhatsNewVideo);
                Bubble.SetupText(pitem.textKeys[0], false);
            }
            else if (pitem.id == 101)
            {
                SetBubble(SportsBobbleHeadBubble.SpeechBubble.Normal);
                SetButton(SportsBobbleHeadBubble.BubbleButton.DailyChallenge).onClick.AddListener(() => { OnClickMission(); }); ;
                Bubble.SetupText(pitem.textKeys[0], false);
            }
            else if (pitem.id == 102)
            {
                SetBubble(SportsBobbleHeadBubble.SpeechBubble.Normal);
                SetButton(SportsBobbleHeadBubble.BubbleButton.Facebook).onClick.AddListener(() => { GameObject.FindObjectOfType<MainMenu>().FacebookLikeClicked(); });
                Bubble.SetupText(pitem.textKeys[0], false);
            }
            else if (pitem.id == 103)
            {
                SetBubble(SportsBobbleHeadBubble.SpeechBubble.Normal);
                SetButton(SportsBobbleHeadBubble.BubbleButton.Casino).onClick.AddListener(() => { GameManager.Instance.showPrizeInsteadOfShop = true; FindObjectOfType<MenuHandler>().Sidebar.GetComponent<SidebarScript>().OnClick((int)MenuSelection.ShopTopSheetRace); });
                Bubble.SetupText(pitem.textKeys[0], false);
            }
            else if (pitem.id == 104)
            {
                SetBubble(SportsBobbleHeadBubble.SpeechBubble.Normal);
                SetButton(SportsBobbleHeadBubble.BubbleButton.Upgrade).onClick.AddListener(() => { FindObjectOfType<MenuHandler>().Sidebar.GetComponent<SidebarScript>().OnClick((int)MenuSelection.ShopUpgrade); });
                Bubble.SetupText(pitem.textKeys[0], false);
            }
            else if (pitem.id == 105)
            {
                SetBubble(SportsBobbleHeadBubble.SpeechBubble.CrossPromo);
                SetButton(SportsBobbleHeadBubble.BubbleButton.CrossPromo).onClick.AddListener(OnClickDriveAheadCrossPromo);
                Bubble.SetupText(GameManager.Instance.CrosspromoTitle, true);
            }
            else if (pitem.id == 106)
            {
                SetBubble(SportsBobbleHeadBubble.SpeechBubble.Normal);
                SetButton(SportsBobbleHeadBubble.BubbleButton.Video).onClick.AddListener(OnClickYoutubeVideo);

                //find video to show:
                string videoLink = string.Empty;
                foreach (var linkKey in GameManager.Instance.PlayfabManager.youtubeContent.Keys)
                {
                    videoLink = GameManager.Instance.PlayfabManager.youtubeContent[linkKey];
                    if (!GameManager.Instance.PlayerData.shownYoutubeVideos.Contains(linkKey) && !GameManager.Instance.PlayfabManager.youtubeContent[linkKey].Equals("Drive Ahead! Sports"))
                        break;
                }
                Bubble.SetupText(LocalizationManager.Instance.GetFormattedString("check_out_this_awesome", videoLink), false);
            }
            else if (pitem.id == 107)
            {
                SetBubble(SportsBobbleHeadBubble.SpeechBubble.Normal);
                SetButton(SportsBobbleHeadBubble.BubbleButton.Video).onClick.AddListener(OnClickEveryPlayVideo);

                //find video to show:
                string videoLink = string.Empty;
                foreach (var linkKey in GameManager.Instance.PlayfabManager.everyplayContent.Keys)
                {
                    videoLink = GameManager.Instance.PlayfabManager.everyplayContent[linkKey];
                    if (!GameManager.Instance.PlayerData.shownEveryplayVideos.Contains(linkKey))
                        break;
                }
                Bubble.SetupText(LocalizationManager.Instance.GetFormattedString("check_out_this_awesome", videoLink), false);
            }
            else if (pitem.id == 108)
            {
                SetBubble(SportsBobbleHeadBubble.SpeechBubble.CrossPromoAR);
                SetButton(SportsBobbleHeadBubble.BubbleButton.CrossPromoAR).onClick.AddListener(OnClickDriveAheadARCrossPromo);
                Bubble.SetupText(GameManager.Instance.CrosspromoARTitle, true);
            }
            else
            {
                SetBubble(SportsBobbleHeadBubble.SpeechBubble.Normal);
                SetButton(SportsBobbleHeadBubble.BubbleButton.None);
                Bubble.SetupText(pitem.textKeys[0], false);
            }
            pitem.OnShow();
        }
    }

    private void OnClickButton1()
    {
        pitem.btn3Delegate.Invoke();
    }

    private void OnClickMission()
    {
        FindObjectOfType<MenuHandler>().TransitionToNextScreen(Menus.MissionSelection);
    }

    private void OnClickDriveAheadCrossPromo()
    {
        AnalyticsController.Event("Crosspromo", new[] { "DriveAhead" }, new Dictionary<string, string> { { "MainMenuBobbleHead", "Selected" } });
#if UNITY_EDITOR
        Application.OpenURL("market://details?id=com.pribevik.driveahead");
        return;
#endif
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.pribevik.driveahead");
    }

    private void OnClickDriveAheadARCrossPromo()
    {
        AnalyticsController.Event("Crosspromo", new[] { "DriveAheadAR" }, new Dictionary<string, string> { { "MainMenuBobbleHead", "Selected" } });
        if (GameManager.Instance.CrossPromoLinks.ContainsKey("AR"))
        {
            Debug.Log("Opening link: " + GameManager.Instance.CrossPromoLinks["AR"]);
            Application.OpenURL(GameManager.Instance.CrossPromoLinks["AR"]);
        }
        else
        {
            Debug.Log("No link found for AR");
        }
    }

    private void OnClickWhatsNewVideo()
    {
        string linkKey = string.Empty;
        foreach (var workingKey in GameManager.Instance.PlayfabManager.youtubeContent.Keys)
        {
            linkKey = workingKey;
            if (GameManager.Instance.PlayfabManager.youtubeContent[workingKey].Equals("Drive Ahead! Sports"))
                break;
        }

        Application.OpenURL("https://www.youtube.com/watch?v=" + linkKey);
        SingletonBase<AnalyticsManager>.Instance.LogEventOutgoing("Youtube:New", linkKey);
        GameManager.Instance.PlayerData.shownYoutubeVideos.Add(linkKey);
        GameManager.Instance.SaveGame();
    }

    private void OnClickYoutubeVideo()
    {
        string linkKey = string.Empty;
        foreach (var workingKey in GameManager.Instance.PlayfabManager.youtubeContent.Keys)
        {
            linkKey = workingKey;
            if (!GameManager.Instance.PlayerData.shownYoutubeVideos.Contains(linkKey) &&
                !GameManager.Instance.PlayfabManager.youtubeContent[workingKey].Equals("Drive Ahead! Sports"))
                break;
        }


        Application.OpenURL("https://www.youtube.com/watch?v=" + linkKey);
        SingletonBase<AnalyticsManager>.Instance.LogEventOutgoing("Youtube:featured", linkKey);
        GameManager.Instance.PlayerData.shownYoutubeVideos.Add(linkKey);
        GameManager.Instance.SaveGame();
    }

    private void OnClickEveryPlayVideo()
    {
        //find video to show:
        string linkKey = string.Empty;
        foreach (var workingKey in GameManager.Instance.PlayfabManager.everyplayContent.Keys)
        {
            linkKey = workingKey;
            if (!GameManager.Instance.PlayerData.shownEveryplayVideos.Contains(linkKey))
                break;
        }
        SingletonBase<AnalyticsManager>.Instance.LogEventOutgoing("Everyplay", linkKey);
        GameManager.Instance.PlayerData.shownEveryplayVideos.Add(linkKey);
        GameManager.Instance.SaveGame();
    }


    public void HideBubble()
    {
        Bubble.gameObject.SetActive(false);
    }

    public void AnimateButtons(bool animate)
    {
        Bubble.animateButtons = animate;
    }

    private void Update()
    {
        if (transform.localScale != Vector3.one)
        {
            transform.localScale = Vector3.one;
        }
    }


    public void SetClothes(LevelTheme theme)
    {
        if (theme == LevelTheme.Football)
        {
            //helmet
            var helmetTransform = this.transform.Find("BobbleHeadGraphics/Head/Helmet");
            helmetTransform.gameObject.SetActive(false);

            //hands
            var sprite = Resources.Load<Sprite>("Bobblehead/bobblehead_hands");
            var imgTransform = this.transform.Find("BobbleHeadGraphics/Hands");
            imgTransform.GetComponent<Image>().sprite = sprite;
            imgTransform.GetComponent<Image>().SetNativeSize();

            //middle
            sprite = Resources.Load<Sprite>("Bobblehead/bobblehead_middle");
            imgTransform = this.transform.Find("BobbleHeadGraphics/Middle");
            imgTransform.GetComponent<Image>().sprite = sprite;

            //top
            sprite = Resources.Load<Sprite>("Bobblehead/bobblehead_top");
            imgTransform = this.transform.Find("BobbleHeadGraphics/Top");
            imgTransform.GetComponent<Image>().sprite = sprite;

            //legs
            sprite = Resources.Load<Sprite>("Bobblehead/bobblehead_legs");
            imgTransform = this.transform.Find("BobbleHeadGraphics/Legs");
            imgTransform.GetComponent<Image>().sprite = sprite;
        }
        else if (theme == LevelTheme.Icehockey)
        {
            //helmet
            var sprite = Resources.Load<Sprite>("Bobblehead/bobblehead_icehockey_helmet");
            var helmetTransform = this.transform.Find("BobbleHeadGraphics/Head/Helmet");
            helmetTransform.GetComponent<Image>().sprite = sprite;
            helmetTransform.GetComponent<Image>().SetNativeSize();
            helmetTransform.GetComponent<RectTransform>().localPosition = new Vector3(0.2f, -2.4f, 0f);
            helmetTransform.gameObject.SetActive(true);

            //hands
            sprite = Resources.Load<Sprite>("Bobblehead/bobblehead_hands_hockey");
            var imgTransform = this.transform.Find("BobbleHeadGraphics/Hands");
            imgTransform.GetComponent<Image>().sprite = sprite;
            imgTransform.GetComponent<Image>().SetNativeSize();

            //middle
            sprite = Resources.Load<Sprite>("Bobblehead/bobblehead_middle");
            imgTransform = this.transform.Find("BobbleHeadGraphics/Middle");
            imgTransform.GetComponent<Image>().sprite = sprite;

            //top
            sprite = Resources.Load<Sprite>("Bobblehead/bobblehead_top");
            imgTransform = this.transform.Find("BobbleHeadGraphics/Top");
            imgTransform.GetComponent<Image>().sprite = sprite;

            //legs
            sprite = Resources.Load<Sprite>("Bobblehead/bobblehead_legs");
            imgTransform = this.transform.Find("BobbleHeadGraphics/Legs");
            imgTransform.GetComponent<Image>().sprite = sprite;
        }
        else if (theme == LevelTheme.AmericanFootball)
        {
            //helmet
            var sprite = Resources.Load<Sprite>("Bobblehead/bobblehead_football_helmet");
            var helmetTransform = this.transform.Find("BobbleHeadGraphics/Head/Helmet");
            helmetTransform.GetComponent<Image>().sprite = sprite;
            helmetTransform.GetComponent<Image>().SetNativeSize();
            helmetTransform.GetComponent<RectTransform>().localPosition = new Vector3(3.5f, 11f, 0);
            helmetTransform.gameObject.SetActive(true);

            //hands
            sprite = Resources.Load<Sprite>("Bobblehead/bobblehead_football_hands");
            var imgTransform = this.transform.Find("BobbleHeadGraphics/Hands");
            imgTransform.GetComponent<Image>().sprite = sprite;
            imgTransform.GetComponent<Image>().SetNativeSize();

            //middle
            sprite = Resources.Load<Sprite>("Bobblehead/bobblehead_football_middle");
            imgTransform = this.transform.Find("BobbleHeadGraphics/Middle");
            imgTransform.GetComponent<Image>().sprite = sprite;

            //top
            sprite = Resources.Load<Sprite>("Bobblehead/bobblehead_football_top");
            imgTransform = this.transform.Find("BobbleHeadGraphics/Top");
            imgTransform.GetComponent<Image>().sprite = sprite;

            //legs
            sprite = Resources.Load<Sprite>("Bobblehead/bobblehead_legs");
            imgTransform = this.transform.Find("BobbleHeadGraphics/Legs");
            imgTransform.GetComponent<Image>().sprite = sprite;
        }
        else if (theme == LevelTheme.Golf)
        {
            //helmet
            var sprite = Resources.Load<Sprite>("Bobblehead/bobblehead_golfer_helmets");
            var helmetTransform = this.transform.Find("BobbleHeadGraphics/Head/Helmet");
            helmetTransform.GetComponent<Image>().sprite = sprite;
            helmetTransform.GetComponent<Image>().SetNativeSize();
            helmetTransform.GetComponent<RectTransform>().localPosition = new Vector3(-6.5f, 17.4f, 0f);
            helmetTransform.gameObject.SetActive(true);

            //hands
            sprite = Resources.Load<Sprite>("Bobblehead/bobblehead_golfer_hands");
            var imgTransform = this.transform.Find("BobbleHeadGraphics/Hands");
            imgTransform.GetComponent<Image>().sprite = sprite;
            imgTransform.GetComponent<Image>().SetNativeSize();

            //middle
            sprite = Resources.Load<Sprite>("Bobblehead/bobblehead_golfer_middle");
            imgTransform = this.transform.Find("BobbleHeadGraphics/Middle");
            imgTransform.GetComponent<Image>().sprite = sprite;

            //top
            sprite = Resources.Load<Sprite>("Bobblehead/bobblehead_golfer_top");
            imgTransform = this.transform.Find("BobbleHeadGraphics/Top");
            imgTransform.GetComponent<Image>().sprite = sprite;

            //legs
            sprite = Resources.Load<Sprite>("Bobblehead/bobblehead_legs");
            imgTransform = this.transform.Find("BobbleHeadGraphics/Legs");
            imgTransform.GetComponent<Image>().sprite = sprite;
        }
    }

    private void OnClickAddTickets()
    {
        GameManager.Instance.PlayerData.tickets += 5;
        SingletonBase<OnboardingBlackLayerV2>.Instance.ResetHighlight();
        this.gameObject.SetActive(false);
        GameManager.Instance.PlayerData.gamePhase = GamePhase.SelectingMissionAndVehicle;
        GameManager.Instance.SaveGame();
        SingletonBase<AnalyticsManager>.Instance.LogEventCustom(AnalyticsManager.SportsCustomEventType.FirstTimeFlow, new Dictionary<string, string> { { "Part", "Part 6b - FirstTimeFlow Done" } });
    }
}
