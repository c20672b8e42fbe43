/*
 * Hidden diagnostics screen opened by repeated clicks on the object carrying this component.
 * OnPointerClick counts the clicks, and once enough arrive before the counter resets,
 * ShowAccessWindow swaps the current scene for an empty one and shows an AccessWindow that asks
 * for a numeric code. When the code matches, that window is destroyed and ShowWindow builds a
 * HiddenWindow. The HiddenWindow reports build, rating, notification and ad state, and offers
 * controls to test ads, notifications, music, progress unlocking and purchases. Leaving either
 * window returns to SceneLoaderBase.first_scene after resetting the last interstitial time.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using OBTAVEL.IAP;
using OBTAVEL.PopularNotify;
using OBTAVEL.ADS;
using OBTAVEL.ADS.Core;
using OBTAVEL.SceneManagement;

namespace OBTAVEL
{
    /// <summary>
    /// The component holds only the click counter and the active switch. Both nested windows are
    /// built in code on their own canvases.
    /// </summary>
    [DisallowMultipleComponent]
    [AddComponentMenu("Miscellaneous/Hidden Information", 1000)]
    public class HiddenInformation : MonoBehaviour, IPointerClickHandler {

        /// <summary>
        /// Code entry window with a pin-style input that accepts integer digits, plus Enter and
        /// Cancel buttons, laid out vertically with 50-unit padding. It calls OnSuccses only when
        /// the typed text equals targetValue exactly and a handler is attached.
        /// destroyWindowOnSuccses decides whether the window is removed first.
        /// </summary>
        public class AccessWindow : CanvasConstructor {
            public readonly InputField passwordInput;
            public readonly string targetValue;
            public bool destroyWindowOnSuccses;
            public AccessWindow (string password, Action OnSuccses, bool destroyWindowOnSuccses = true) : base("AccessWindow", CreateCanvas ()) {
                this.OnSuccses = OnSuccses;
                targetValue = password;
                this.destroyWindowOnSuccses = destroyWindowOnSuccses;
                Image img = baseObject.AddComponent<Image> ();
                img.color = new Color32 (200, 127, 127, 255);
                VerticalLayoutGroup layout = baseTran.gameObject.AddComponent<VerticalLayoutGroup> ();
                layout.padding = new RectOffset (50, 50, 50, 50);
                layout.spacing = 10;
                passwordInput = AddInputField (baseTran);
                passwordInput.contentType = InputField.ContentType.Pin;
                passwordInput.characterValidation = InputField.CharacterValidation.Integer;
                // Ending an edit and pressing Enter both run the same check, so the code is
                // accepted either way.
                passwordInput.onEndEdit.AddListener (CheckValidPassword);
                AddButton (baseTran, "Enter", CheckValidPassword);
                AddButton (baseTran, "Cancel", LoadFirstScene);
            }
            public event Action OnSuccses;

            /// <summary>
            /// sortingOrder -500 places this overlay canvas beneath overlay canvases that have
            /// higher sorting orders.
            /// </summary>
            private static RectTransform CreateCanvas () {
                RectTransform canvasTran;//-V3010
                Canvas canvas = CreateCanvas ("AccessWindow", RenderMode.ScreenSpaceOverlay, out canvasTran);
                canvas.sortingOrder = -500;
                return canvasTran;
            }

            private void CheckValidPassword () { CheckValidPassword (passwordInput.text); }

            /// <summary>
            /// Nothing happens on a wrong code or when no handler is attached, and the input keeps
            /// its text so it can be edited and tried again. The window is destroyed before the
            /// handler runs, but Unity carries out Object.Destroy at the end of the frame, so the
            /// handler still runs in the same frame.
            /// </summary>
            private void CheckValidPassword (string content) {
                if (OnSuccses != null) {
                    if (content == targetValue) {
                        if (destroyWindowOnSuccses) {
                            DestroyWindow ();
                        }
                        OnSuccses.Invoke ();
                    }
                }
            }

            /// <summary>
            /// Destroys the parent of baseTran rather than baseTran itself, so everything under
            /// that parent goes with it.
            /// </summary>
            public void DestroyWindow () {
                UnityEngine.Object.Destroy (baseTran.parent.gameObject);
            }

            /// <summary>
            /// Cancel path: resets the last interstitial time first, as CloseWindow does, then
            /// loads SceneLoaderBase.first_scene.
            /// </summary>
            public void LoadFirstScene () {
                ManagerGoogle.ResetLastInterstitialTime ();
                SceneLoaderBase.SwitchToScene (SceneLoaderBase.first_scene);
            }
           
        }

        /// <summary>
        /// Diagnostics panel built entirely in code inside a scroll view. Sections are stacked from
        /// top to bottom: game info text, button rows, last-ad rows, live ad status text and a
        /// read-only settings box. The panel stays subscribed to static ad events until CloseWindow
        /// runs.
        /// </summary>
        public class HiddenWindow : CanvasConstructor {
            public Toggle homeOrCommercial;
            public Toggle bannerOrNative;
            public Text adEventsText;
            public Text adsEnabledInfo;

            private Text lastAdInfo;
            private Text lastRewardedInfo;

            /// <summary>
            /// Maps each ad type to the networks seen so far, each listed at most once. This
            /// decides which entries UpdateAdStatus prints.
            /// </summary>
            private Dictionary<AdType, List<AdNetwork>> adEventReady = new Dictionary<AdType, List<AdNetwork>> ();

            public HiddenWindow () : base("HiddenInfo", CreateCanvas()) {
                // Running vertical offset. Each section is placed at -sizeY from the top, then
                // sizeY grows by that section's height, and the final value becomes the scroll
                // content height. Starting at 5 leaves a 5-unit top margin.
                float sizeY = 5;
                Image img = baseObject.AddComponent<Image> ();
                img.color = new Color32 (115, 200, 215, 255);
                RectTransform canvasElem; 
                RectTransform rect = AddRectView (baseTran, 1000f, out canvasElem);
                // The scroll area fills the screen above the bottom 17%: its anchors run from y
                // 0.17 to 1, and sizeDelta is zero.
                canvasElem.anchorMin = new Vector2 (0, 0.17f);
                canvasElem.anchorMax = Vector2.one;
                canvasElem.sizeDelta = Vector2.zero;

                #region Game Info
                Text txt = AddText (rect, Vector2.up, Vector2.one);
                txt.alignment = TextAnchor.UpperCenter;
                txt.resizeTextMaxSize = 30;
                txt.rectTransform.pivot = new Vector2 (0.5f, 1f);
                txt.rectTransform.anchoredPosition = new Vector2 (0, -sizeY);

                var sb = new StringBuilder ();
                sb.Append ("Game v: <b>").Append (Application.version).Append ("</b>").AppendLine ()
                    .Append (ConstSettings.GetApplicationAlias ())
                    .Append ("\nUnity v: <b>").Append (Application.unityVersion)
                    .Append ("</b> Prototype v: <b>").Append ("5.1.6c").Append ("</b>");

                // The using block disposes PopularityRating right after the position is read.
                // Positions outside 1 to 7, such as 0 or 8, print "Not popular".
                using (PopularityRating popularity = PopularityRating.Builder ()) {
                    int rating = popularity.GetLastRatingPosition ();
                    sb.Append ("\nRating:<b>");
                    if (rating < 1 || rating > 7) sb.Append ("Not popular");
                    else sb.Append (rating);
                    sb.Append ("</b>");
                }
                sb.AppendLine ();
                sb.Append (NativeNotifications.CallNative<string> ("getAllSavedNotificationsString"));
                
                txt.text = sb.ToString ();
                // Height is 30 per line of text. With a five-line text, sizeY goes from 5 to 5 + 5
                // * 30 = 155. Extra lines in the alias or in the notification string make the
                // block taller.
                sizeY += (txt.text.Split ('\n').Length) * 30;
                txt.rectTransform.sizeDelta = new Vector2 (0f, sizeY);
                #endregion

                #region Buttons
                // The button panel has a fixed height of 500, matched by the sizeY += 500 after
                // the rows are added.
                RectTransform panelButtons = AddVertical (rect);
                panelButtons.pivot = Vector2.up;
                panelButtons.sizeDelta = new Vector2 (0, 500);
                panelButtons.anchorMin = Vector2.up;
                panelButtons.anchorMax = Vector2.one;
                panelButtons.anchoredPosition = new Vector2 (0, -sizeY);

                RectTransform actBar = AddHorizontal (panelButtons);
                AddButton (actBar, "Rate app", OnRateMe);
                AddButton (actBar, "Test Push", CallNotification);
                AddButton (actBar, "Close", CloseWindow);

                RectTransform actSwitch = AddHorizontal (panelButtons);
                // The toggle starts on when the music group is not muted, and turning it off mutes
                // the group.
                AddToggle (actSwitch, "Enable Music", !AudioController.GetGroup (StreamGroup.MUSIC).IsMuted (), ToggleMusic);
                AddToggle (actSwitch, "Unlock progress", OBTAVELSettings.isUnlockedProgress, OnUnlockProgress);
                AddToggle (actSwitch, "Experimental mode", OBTAVELSettings.settings.experimental_logic, OnChangeExperimentalMode);

                RectTransform actAdStandart = AddHorizontal (panelButtons);
                AddButton (actAdStandart, "Show Interstitial", OnShowInterstitial);
                AddButton (actAdStandart, "Show Rewarded", OnShowRewarded);
                homeOrCommercial = AddToggle (actAdStandart, "Home/Commercial", false);

                RectTransform actAdSmall = AddHorizontal (panelButtons);
                AddButton (actAdSmall, "Show Small", OnShowAdBanner);
                AddButton (actAdSmall, "Hide Small", OnHideAdBanner);
                bannerOrNative = AddToggle (actAdSmall, "Banner/Native", true);

                RectTransform actAdPosition = AddHorizontal (panelButtons);
                AddButton (actAdPosition, "Left Small", MoveBannerLeft);
                AddButton (actAdPosition, "Center Small", MoveBannerCenter);
                AddButton (actAdPosition, "Right Small", MoveBannerRight);

                RectTransform actIAP = AddHorizontal (panelButtons);
                // Adds one toggle per configured SKU, labelled with the SKU and starting from its
                // purchased state. ToggleIAPProduct finds the product again from that label, so
                // the label text must stay the SKU.
                var products = OBTAVELSettings.settings.products_SKU;
                for (int x = 0; x < products.Length; x++) {
                    string sku = products[x].product;
                    AddToggle (actIAP, sku, BillingManagerBase.IsProductPurchased(sku), ToggleIAPProduct);
                }
                #endregion

                sizeY += 500;

                #region Ad Info
                // The row is split into two texts: the ADS flag over the left quarter and the last
                // interstitial info over the remaining three quarters. Its 32-unit height matches
                // the sizeY += 32 below.
                CanvasConstructor.AddObject ("Last Ad Info", rect, out RectTransform adInfo, new Vector4 (0, 1, 1, 1), new Rect (0, -sizeY, 0, 32));
                adsEnabledInfo = AddText (adInfo, Vector2.zero, new Vector2 (0.25f, 1));
                SetEnableADSIndicator (ManagerGoogle.IsAdmobEnabled ());

                lastAdInfo = AddText (adInfo, new Vector2 (0.25f, 0), Vector2.one);
                UpdateLastInterInfo ();
                sizeY += 32;

                CanvasConstructor.AddObject ("Last rewarded Info", rect, out RectTransform rewerdInfo, new Vector4 (0, 1, 1, 1), new Rect (0, -sizeY, 0, 32));
                lastRewardedInfo = AddText (rewerdInfo, new Vector2 (0.25f, 0), Vector2.one);
                // Fills the rewarded row with "Unknown" as the result before any rewarded ad has
                // been shown.
                OnRewardedrResult ("Unknown");
                sizeY += 32;
                #endregion

                #region Ad Statuses
                adEventsText = AddText (rect, Vector2.up, Vector2.one, 300);
                adEventsText.alignment = TextAnchor.UpperCenter;
                adEventsText.resizeTextMaxSize = 30;
                adEventsText.rectTransform.pivot = new Vector2 (0.5f, 1f);
                adEventsText.rectTransform.anchoredPosition = new Vector2 (0, -sizeY);
                sizeY += 300;

                // Seeds the status list with the networks AdEventsListener already knows for each
                // of the four ad types.
                InitAdStatus(AdType.Interstitial);
                InitAdStatus(AdType.Banner);
                InitAdStatus(AdType.Rewarded);
                InitAdStatus(AdType.Native);
                // Redraws the status text repeatedly with an interval argument of 1, in addition
                // to the redraw on each ad event.
                DelayedCallHandler.InvokeRepeating (this, UpdateAdStatus, 1, false, false);
                #endregion

                var settings_info = new StringBuilder();
                settings_info.Append("Analytics ID: ").Append(OBTAVELSettings.settings.analytics_id);

				// The settings box lists the analytics ID, then one "param: value" line per ad
				// provider entry.
				OBTAVELSettingsData.ProviderSettings[] provider_settings = OBTAVELSettings.settings.ads_provider_settings;

				for (int i = 0; i < provider_settings.Length; i++)
				{
					settings_info.AppendLine();
					settings_info.Append(provider_settings[i].param).Append(": ").Append(provider_settings[i].value);
				}

                InputField txtSettings = AddInputField(rect);
                txtSettings.readOnly = true;
                txtSettings.lineType = InputField.LineType.MultiLineNewline;
                txtSettings.text = settings_info.ToString();
                txtSettings.GetComponent<Image>().color = Color.clear;
                RectTransform bg = txtSettings.GetComponent<RectTransform>();
                bg.pivot = new Vector2(0.5f, 1f);
                bg.anchorMin = new Vector2(0,1);
                bg.anchorMax = Vector2.one;
                // Height is 35 per line after the first. With two provider entries the text has
                // three lines, giving (3 - 1) * 35 = 70; with no entries the height is 0.
                float h = (txtSettings.text.Split('\n').Length - 1) * 35;
                bg.sizeDelta = new Vector2(0, h);
                bg.anchoredPosition = new Vector2(0, -sizeY);

                sizeY += h;
                // Sets the scroll content height to the total, so every section placed above can
                // be scrolled into view.
                rect.sizeDelta = new Vector2 (0f, sizeY);

                // Subscribes last, after every Text the handlers write to exists.
                SubscribeEvents ();
            }

            private static RectTransform CreateCanvas () {
                RectTransform canvasTran;//-V3010
                Canvas canvas = CreateCanvas (HiddenInformation.sceneName, RenderMode.ScreenSpaceOverlay, out canvasTran);
                canvas.sortingOrder = -500;
                return canvasTran;
            }

			private void OnChangeExperimentalMode(ChangeToggle toggle, bool value) {
				OBTAVELSettings.settings.experimental_logic = value;
			}
            
            /// <summary>
            /// Both events are static, so they keep calling this window until UnsubscribeEvents
            /// removes the handlers.
            /// </summary>
            private void SubscribeEvents () {
                AdEventsListener.OnAdEvent += OnAdStatusChanged;
                ManagerGoogle.OnAdsEnabled += SetEnableADSIndicator;
            }

            private void UnsubscribeEvents () {
                AdEventsListener.OnAdEvent -= OnAdStatusChanged;
                ManagerGoogle.OnAdsEnabled -= SetEnableADSIndicator;
            }

            /// <summary>
            /// Removes the handlers before the scene switch, so static ad events do not reach Text
            /// objects that may no longer exist afterwards.
            /// </summary>
            private void CloseWindow () {
                UnsubscribeEvents ();
                ManagerGoogle.ResetLastInterstitialTime ();
                SceneLoaderBase.SwitchToScene (SceneLoaderBase.first_scene);
            }
            private void ToggleMusic (ChangeToggle toggle, bool isEnabled) {
                AudioController.GetGroup (StreamGroup.MUSIC).Mute (!isEnabled);
            }

            /// <summary>
            /// Schedules a test notification with DelaySeconds(10) that opens the
            /// "NotificationPushAds" intent and uses the configured style and background. Build
            /// runs before Application.Quit, which Unity ignores in the Editor.
            /// </summary>
            private void CallNotification () {
                NativeNotifications.Builder builder = new NativeNotifications.Builder ("Test Title", "Test message");
                builder.DelaySeconds (10).OpenIntent ("NotificationPushAds").StyleType (OBTAVELSettings.settings.popul_notify_style).Background (OBTAVELSettings.settings.popul_notify_background_res);
                builder.Build ();

                Application.Quit ();
            }

            private void OnRateMe () {
                Application.OpenURL (ConstSettings.GetApplicationMarketURL ());
            }

            private void OnUnlockProgress (ChangeToggle toggle, bool enabled) {
                OBTAVELSettings.isUnlockedProgress = enabled;
            }

            private void SetEnableADSIndicator (bool enabled) {
                adsEnabledInfo.text = "ADS: " + enabled.ToString ();
            }

            /// <summary>
            /// bannerOrNative on selects the small banner and off selects the native banner.
            /// homeOrCommercial is passed to the show call in both cases.
            /// </summary>
            private void OnShowAdBanner () {
                if (bannerOrNative.isOn) {
                    ManagerGoogle.ShowSmallBanner (homeOrCommercial.isOn);
                } else {
                    ManagerGoogle.ShowNativeBanner (homeOrCommercial.isOn);
                }
            }

            private void OnHideAdBanner () {
                if (bannerOrNative.isOn) {
                    ManagerGoogle.HideSmallBanner ();
                } else {
                    ManagerGoogle.HideNativeBanner ();
                }
            }

            /// <summary>
            /// The panel hides and waits for OnRewardedClosed only when TryShowRewardedVideoAd
            /// returns true; otherwise it stays visible. The result callbacks update the rewarded
            /// row.
            /// </summary>
            private void OnShowRewarded () {
                if (ManagerGoogle.TryShowRewardedVideoAd (OnRewardedSuccses, OnRewardedFail, homeOrCommercial.isOn, true)) {
                    ManagerGoogle.OnRewardedClosed += ShowPanelAgain;
                    baseObject.SetActive (false);
                }
            }

            private void OnRewardedSuccses () {
                OnRewardedrResult ("Success");
            }
            private void OnRewardedFail () {
                OnRewardedrResult ("Fail");
            }
            /// <summary>
            /// Builds text such as "Last Rewarded: Success &lt;network&gt;(&lt;adapter&gt;)". The
            /// network is left out when it is AdNetwork.None, and the parentheses stay even when
            /// the adapter name is empty.
            /// </summary>
            private void OnRewardedrResult (string valid) {
                var sb = new StringBuilder ("Last Rewarded: ");
                sb.Append (valid);
                AdNetwork lastNetwork = AdsManager.GetLastNetwork (AdType.Rewarded);
                if (lastNetwork != AdNetwork.None) sb.Append (' ').Append (lastNetwork.ToString ());
                string call_info = GetClassNameOnly (AdsManager.GetLastMediationAdapterClassName (AdType.Rewarded));
                sb.Append ('(').Append (call_info).Append (')');
                lastRewardedInfo.text = sb.ToString ();
            }

            /// <summary>
            /// Removes itself from both closed events, so each show leads to one re-show; removing
            /// a handler that was never added does nothing in C#. It also refreshes the
            /// interstitial row.
            /// </summary>
            private void ShowPanelAgain () {
                baseObject.SetActive (true);
                ManagerGoogle.OnRewardedClosed -= ShowPanelAgain;
                ManagerGoogle.OnInterstitialClosed -= ShowPanelAgain;
                UpdateLastInterInfo ();
            }

            /// <summary>
            /// Follows the same pattern as OnShowRewarded: the panel hides only when
            /// ShowInterstitial returns true.
            /// </summary>
            private void OnShowInterstitial () {
                if (ManagerGoogle.ShowInterstitial (homeOrCommercial.isOn, true)) {
                    ManagerGoogle.OnInterstitialClosed += ShowPanelAgain;
                    baseObject.SetActive (false);
                }
            }

            private void MoveBannerRight () {
                MoveBannerTo (AdPosition.BOTTOM_RIGHT);
            }
            
            private void MoveBannerCenter () {
                MoveBannerTo (AdPosition.BOTTOM_CENTER);
            }

            private void MoveBannerLeft () {
                MoveBannerTo (AdPosition.BOTTOM_LEFT);
            }

            /// <summary>
            /// Moves whichever kind bannerOrNative selects, using a fixed size for each kind.
            /// </summary>
            private void MoveBannerTo (AdPosition pos) {
                if (bannerOrNative.isOn) {
                    ManagerGoogle.RefreshSmallBanner (pos, AdSize.Standard_banner_320x50);
                } else {
                    ManagerGoogle.RefreshNativeBanner (pos, AdSize.Native_banner_minimal_320x80);
                }
            }

            /// <summary>
            /// Reads only the keys of GetAdReady and ignores the ready flags, because
            /// UpdateAdStatus asks the manager for the loaded state itself.
            /// </summary>
            private void InitAdStatus (AdType source) {
                Dictionary<AdNetwork, bool> values = AdEventsListener.GetAdReady (source);
                foreach (var net in values) {
                    SetAdStatus (net.Key, source);
                }
            }

            /// <summary>
            /// Adds net under src unless it is already there, and creates the list when the first
            /// network for a type arrives.
            /// </summary>
            private void SetAdStatus (AdNetwork net, AdType src) {
                
                if (adEventReady.ContainsKey (src)) {
                    var list = adEventReady [src];
                    if (!list.Contains (net)) {
                        list.Add (net);
                    }
                } else {
                    adEventReady.Add (src, new List<AdNetwork> { net });
                }
            }

            /// <summary>
            /// Does nothing until AdsInterop.manager exists. For each type it prints a header line,
            /// then each network in green when loaded or red otherwise. It adds the adapter class
            /// name in parentheses when loaded and any current error message in square brackets,
            /// and ends each entry with "; ".
            /// </summary>
            private void UpdateAdStatus () {
                if (AdsInterop.manager == null) return;
                var sb = new StringBuilder ();
                foreach (var all in adEventReady) {
                    sb.Append ("--- ").Append (all.Key.ToString ()).Append (" ---").AppendLine ();
                    foreach (var net in all.Value) {
                        var isLoaded = AdsInterop.manager.IsAdLoaded (net, all.Key);
                        if (isLoaded) sb.Append ("<color=#008000ff>");
                        else sb.Append ("<color=#ff0000ff>");
                        sb.Append (net.ToString ());
                        sb.Append ("</color>");

                        if (isLoaded) {
                            sb.Append ("(").Append (GetClassNameOnly (AdsInterop.manager.GetMediationAdapterClassName (net, all.Key))).Append (")");
                        }
                        string status = AdsInterop.manager.GetCurrentErrorMessage (net, all.Key);
                        if (!string.IsNullOrEmpty (status)) sb.Append ("[").Append (status).Append ("]");
                        sb.Append ("; ");
                    }
                    sb.AppendLine ();
                }
                adEventsText.text = sb.ToString ();
            }

            /// <summary>
            /// Records a network the first time it reports an event, then redraws at once instead
            /// of waiting for the next repeating update.
            /// </summary>
            private void OnAdStatusChanged (AdNetwork net, AdType src, bool state) {
                SetAdStatus (net, src);
                UpdateAdStatus();
            }

            /// <summary>
            /// Returns text such as "Last Interstitial: &lt;network&gt;( &lt;adapter&gt;)", or
            /// "Last Interstitial information not found" when no adapter name is recorded.
            /// </summary>
            private string GetLastAdInfo (AdType type) {
                string netInfo = GetClassNameOnly (AdsManager.GetLastMediationAdapterClassName (type));
                string result = "Last " + type.ToString ();
                if (string.IsNullOrEmpty (netInfo)) {
                    result += " information not found";
                } else {
                    result += ": " + AdsManager.GetLastNetwork (type).ToString () + "( " + netInfo + ")";
                }
                return result;
            }

            private void UpdateLastInterInfo () {
                lastAdInfo.text = GetLastAdInfo (AdType.Interstitial);
            }

            /// <summary>
            /// Keeps the text after the last dot, so "a.b.Adapter" gives "Adapter". Without a dot
            /// LastIndexOf returns -1 and the whole string is kept; null or empty gives an empty
            /// string.
            /// </summary>
            private string GetClassNameOnly (string fullName) {
                return string.IsNullOrEmpty (fullName) ? string.Empty : fullName.Substring (fullName.LastIndexOf ('.') + 1);
            }

            /// <summary>
            /// Simulates a purchase or a cancellation by calling the non-public static
            /// PurchaseSucceded or PurchaseCancelled on BillingManagerBase through reflection. If
            /// those methods are renamed or change their binding, GetMethod returns null and Invoke
            /// then throws.
            /// </summary>
            private void ToggleIAPProduct (ChangeToggle toggle, bool isEnabled) {
                ProductProperties product = BillingManagerBase.GetPropertyByName (toggle.label.text);
                var method = typeof (BillingManagerBase).GetMethod ("PurchaseSucceded", BindingFlags.Static | BindingFlags.NonPublic);

                if (isEnabled) {
                    method.Invoke (null, new object [] { product.sku });
                } else {
                    method = typeof (BillingManagerBase).GetMethod ("PurchaseCancelled", BindingFlags.Static | BindingFlags.NonPublic);
                    method.Invoke (null,  new object [] { product.sku });
                }
            }
        }

        /// <summary>
        /// Counts clicks while active. The first click in a series schedules ClearCountClicks with
        /// a delay argument of 8, so slow clicking starts over. Clicks 1 to 7 only raise the count;
        /// the eighth makes it 8, passes the &gt; 7 check and opens the access window.
        /// </summary>
        void IPointerClickHandler.OnPointerClick (PointerEventData eventData) {
            if (!active) return;
            if (clicksInRow == 0) {
                DelayedCallHandler.Invoke (this, ClearCountClicks, 8);
            }
            clicksInRow++;
            if (clicksInRow > 7) {
                // Cancels pending invocations on this behaviour and resets the count, so the next
                // series starts fresh.
                CancelInvoke ();
                clicksInRow = 0;
                ShowAccessWindow ();
            }
        }

        private static Action callback;

        private const string sceneName = "HiddenInfo";
        /// <summary>
        /// The input accepts integer digits only, so this value has to stay numeric to be
        /// enterable.
        /// </summary>
        private const string passValue = "1606";
        /// <summary>
        /// Clicks in the current series, reset by ClearCountClicks or when the window opens.
        /// </summary>
        private int clicksInRow;

        /// <summary>
        /// Turning this off makes OnPointerClick ignore every click.
        /// </summary>
        [Header ("Information will be show after 7 pointer clicks. Password: " + passValue)]
        public bool active = true;

        /// <summary>
        /// The empty scene is created before the current one is unloaded, because Unity will not
        /// unload the last loaded scene. The screen is faded and the loading UI is shown around the
        /// swap. Any banner lifecycle found gets OverrideSettings(false, UNDEFINED) while the code
        /// is entered.
        /// </summary>
        public static void ShowAccessWindow () {
            SceneManager.CreateScene (sceneName);
            ServiceFade.FadeScreen (1, 0);
            ServiceFade.ShowLoadingUI ();

            SceneManager.UnloadScene (SceneLoaderBase.GetCurrentSceneName ());

            new AccessWindow (passValue, ShowWindow);

            SmallBannerAdLifecycle small = ServiceFade.FindReceiver<SmallBannerAdLifecycle> ();
            if (small != null) small.OverrideSettings (false, AdPosition.UNDEFINED);
            NativeBannerAdLifecycle nativeBanner = ServiceFade.FindReceiver<NativeBannerAdLifecycle> ();
            if (nativeBanner != null) nativeBanner.OverrideSettings (false, AdPosition.UNDEFINED);

            ServiceFade.HideLoadingUI ();
            ServiceFade.FadeScreen (0, 0.5f);
        }

        /// <summary>
        /// Runs as the AccessWindow success handler, after that window is scheduled for
        /// destruction. Passing null to OverrideSettings replaces the false set by
        /// ShowAccessWindow, and then the screen fades in.
        /// </summary>
        public static void ShowWindow () {
            new HiddenWindow ();
            SmallBannerAdLifecycle small = ServiceFade.FindReceiver<SmallBannerAdLifecycle> ();
            if (small != null) small.OverrideSettings (null, AdPosition.UNDEFINED);
            NativeBannerAdLifecycle nativeBanner = ServiceFade.FindReceiver<NativeBannerAdLifecycle> ();
            if (nativeBanner != null) nativeBanner.OverrideSettings (null, AdPosition.UNDEFINED);
            ServiceFade.FadeScreen (0, 0.5f);
        }
       
        /// <summary>
        /// Target of the delayed call scheduled on the first click of a series.
        /// </summary>
        private void ClearCountClicks () { clicksInRow = 0; }

    }
}
